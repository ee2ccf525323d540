/*
 * Drives an on-screen hand pointer for tutorials, positioned in screen coordinates, so world
 * points go through the main camera before the hand moves. Init must run first because
 * GetFarPosition draws from the camera-sized rectangle it stores. Move tweens the hand to a point,
 * Clicking plays a repeated press animation, the Sliding coroutine drags it back and forth between
 * two live positions, and FixedUpdate can pin it above a followed transform. Move and Clicking
 * first stop the move tween and the click sequence, and the stop methods put scales back to one
 * and hide the pressed-hand image.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using Random = System.Random;

namespace Tutorial.Other
{
    public class TutorialHand : MonoBehaviour
    {
        [SerializeField] Transform simpleHandTransform;
        /// <summary>
        /// Pressed-hand image, shown only during the pressed part of a click or slide and hidden
        /// again by StopClicking and StopSliding.
        /// </summary>
        [SerializeField] GameObject clickHandGameObject;

        Sequence clickingSequence;
        Sequence slidingSequence;
        Tween moveTween;
        /// <summary>
        /// Rectangle around the camera filled in by Init; GetFarPosition reads it, so it stays
        /// zero-sized until Init runs.
        /// </summary>
        Bounds cameraBounds;
        /// <summary>
        /// Handles of the running Sliding and Scaling coroutines, kept so StopSliding and Sliding
        /// itself can stop them.
        /// </summary>
        Coroutine sliding;
        Coroutine scaling;
        private Transform targetForFollowing;

        public void Init()
        {
            // orthographicSize is half the visible height, so 3x gives 1.5 times the view: with
            // size 5 on a 16:9 screen the rectangle is 15 by about 26.7 units against a visible 10
            // by 17.8, so its edges lie outside the view.
            var scale = Camera.main.orthographicSize * 3f;
            var width = scale * Screen.width / Screen.height;
            var height = scale;

            cameraBounds = new Bounds(Camera.main.transform.position, new Vector3(width, height, 0));
            clickHandGameObject.SetActive(false);
        }

        public Vector3 GetFarPosition()
        {
            float x;
            float y;

            // The first coin picks a left/right or a top/bottom edge, the second picks which side,
            // and the other coordinate is uniform along that edge, giving each of the four edges a
            // one-in-four chance.
            if (UnityEngine.Random.value < 0.5f)
            {
                x = UnityEngine.Random.value < 0.5f ? cameraBounds.min.x : cameraBounds.max.x;
                y = UnityEngine.Random.Range(cameraBounds.min.y, cameraBounds.max.y);
            }
            else
            {
                x = UnityEngine.Random.Range(cameraBounds.min.x, cameraBounds.max.x);
                y = UnityEngine.Random.value < 0.5f ? cameraBounds.min.y : cameraBounds.max.y;
            }

            // Returned in screen coordinates to match how the hand transform is positioned
            // everywhere else in this class.
            return Camera.main.WorldToScreenPoint(new Vector3(x, y));
        }

        public void Move(Vector3 position, float time, bool isWorldCoords = true,Action onComplete = null)
        {
            gameObject.SetActive(true);
            // Killing the running move and click animations first keeps two tweens from driving
            // the hand at once.
            StopMove();
            StopClicking();

            Vector3 endValue = position;
            // With isWorldCoords false the position is used as a screen point unchanged.
            if (isWorldCoords)
            {
                endValue = Camera.main.WorldToScreenPoint(position);
            }

            // onComplete runs only when the tween finishes; killing it through StopMove or a later
            // Move skips the callback.
            moveTween = transform.DOMove(endValue, time).OnComplete(() =>
            {
                onComplete?.Invoke();
            });
        }

        public void StopMove()
        {
            if (moveTween == null)
                return;

            if (!moveTween.IsActive())
                return;

            moveTween.Kill();
            moveTween = null;
        }

        public void Clicking(int times, float speed = 0f, Action onComplete = null)
        {
            // A non-positive speed falls back to 1, which also keeps the divisions below away from
            // zero.
            if (speed <= 0)
                speed = 1;

            gameObject.SetActive(true);
            StopClicking();

            simpleHandTransform.localScale = Vector3.one;

            // One loop lasts 0.8/speed seconds: shrink 0.3, pressed image for 0.1, grow 0.3, pause
            // 0.1; at speed 2 each click takes 0.4 s. times goes straight to SetLoops.
            clickingSequence = DOTween.Sequence().SetLoops(times).SetEase(Ease.Linear);
            // OnStepComplete fires as the shrink ends, so the pressed image appears at the
            // smallest scale.
            clickingSequence.Append(simpleHandTransform.DOScale(0.7f, 0.3f / speed).OnStepComplete(() =>
            {
                clickHandGameObject.SetActive(true);
            }));
            clickingSequence.Append(DOVirtual.DelayedCall(0.1f / speed, () =>
            {
                clickHandGameObject.SetActive(false);
            }));
            clickingSequence.Append(simpleHandTransform.DOScale(1f, 0.3f / speed));
            clickingSequence.AppendInterval(0.1f/ speed);

            // Fires once after all loops finish, not when StopClicking kills the sequence.
            clickingSequence.OnComplete(() =>
            {
                onComplete?.Invoke();
            });
        }

        public void StopClicking()
        {
            // With no sequence running, scale and image are left as they are.
            if (clickingSequence == null || !clickingSequence.IsActive())
                return;

            clickingSequence.Kill();
            clickingSequence = null;

            simpleHandTransform.localScale = Vector3.one;
            clickHandGameObject.SetActive(false);
        }

        public void StartSliding(Func<Vector3> getFirstPosition,Func<Vector3> getSecondPosition)
        {
            // The coroutine loops forever; only StopSliding ends it.
            sliding = StartCoroutine(Sliding(getFirstPosition, getSecondPosition));
        }

        /// <summary>
        /// Each cycle presses (root scale 1 to 0.7 over 0.15 s, then the pressed image shows),
        /// drags from first to second over 1 s, snaps and releases, then scales back to 1 over 0.07
        /// s while returning in 0.3 s. Both positions are re-read every frame, so the path follows
        /// targets that move or a camera that pans.
        /// </summary>
        IEnumerator Sliding(Func<Vector3> getFirstPosition, Func<Vector3> getSecondPosition)
        {
            var durationOfToSecondPositionAnimation = 1f;
            var durationOfToFirstPositionAnimation = 0.3f;

            var startTimeToSecondPositionTween = 0f;
            var startTimeToFirstPositionTween = 0f;

            transform.position = getFirstPosition();

            Action onHandDown = () => clickHandGameObject.SetActive(true);
            Action onHandUp = () => clickHandGameObject.SetActive(false);
            // Seconds elapsed since the given start time.
            Func<float, float> GetNowTimeOfSliding = value => Time.time - value;

            
            while (true)
            {
                scaling = StartCoroutine(Scaling(1f, 0.7f, 0.15f, onHandDown));
                startTimeToSecondPositionTween = Time.time;
                var update = new WaitForEndOfFrame();

                while (GetNowTimeOfSliding(startTimeToSecondPositionTween) < durationOfToSecondPositionAnimation)
                {
                    yield return update;
                    // Clamping keeps the hand from overshooting when a frame lands past the
                    // duration.
                    var lerpT = Mathf.Clamp01(GetNowTimeOfSliding(startTimeToSecondPositionTween) / durationOfToSecondPositionAnimation);
                    transform.position = Vector3.Lerp(getFirstPosition(), getSecondPosition(), lerpT);
                }

                // Snapping to the exact end removes any gap left by the last interpolated frame.
                transform.position = getSecondPosition();
                StopCoroutine(scaling);
                scaling = null;
                onHandUp();

                scaling = StartCoroutine(Scaling(0.7f, 1f, 0.07f));
                startTimeToFirstPositionTween = Time.time;

                while (GetNowTimeOfSliding(startTimeToFirstPositionTween) < durationOfToFirstPositionAnimation)
                {
                    yield return update;
                    var lerpT = Mathf.Clamp01(GetNowTimeOfSliding(startTimeToFirstPositionTween) / durationOfToFirstPositionAnimation);
                    transform.position = Vector3.Lerp(getSecondPosition(), getFirstPosition(), lerpT);
                }

                transform.position = getFirstPosition();
                StopCoroutine(scaling);
                scaling = null;
                // Waits one more frame before the next press starts.
                yield return null;
            }
        }

        /// <summary>
        /// Scales the root transform, not simpleHandTransform, by counting time down. With time
        /// 0.15 and 0.05 s frames progress runs about 0.33, 0.67, 1, then 1.33, which Mathf.Lerp
        /// clamps to 1; the loop then ends, endScale is set exactly and callBack runs.
        /// </summary>
        IEnumerator Scaling(float startScale, float endScale, float time, Action callBack = null)
        {
            var startTime = time;
            var update = new WaitForEndOfFrame();
            while (time >= 0)
            {
                yield return update;
                time -= Time.deltaTime;
                var nowScale = Mathf.Lerp(startScale, endScale, (startTime - time) / startTime);
                transform.localScale = Vector3.one * nowScale;
            }
            transform.localScale = Vector3.one * endScale;
            callBack?.Invoke();
        }

        public void StopSliding()
        {
            // Both the inner hand and the root are reset because Clicking and Scaling change
            // different transforms.
            simpleHandTransform.localScale = Vector3.one;
            transform.localScale = Vector3.one;
            clickHandGameObject.SetActive(false);

            if(sliding != null)
                StopCoroutine(sliding);

            if(scaling != null)
                StopCoroutine(scaling);

            sliding = null;
            scaling = null;
        }

        public void StartFollowing(Transform target)
        {
            targetForFollowing = target;
        }

        public void StopFollowing()
        {
            targetForFollowing = null;
        }

        /// <summary>
        /// Runs at the physics rate; the 0.3-unit upward offset is added in world space before
        /// conversion to screen space.
        /// </summary>
        private void FixedUpdate()
        {
            if(targetForFollowing != null)
            {
                transform.position = Camera.main.WorldToScreenPoint(targetForFollowing.position + Vector3.up * 0.3f);
            }
        }
    }
}
