/*
 * Shows a bobbing pointer above a world position in screen space, using the same camera-sized
 * rectangle and random edge picker as the tutorial hand. Init hides the pointer until PointAt
 * shows it, and Stop kills its tweens and hides it again.
 */
using CoreScripts.PlayerData;
using DG.Tweening;
using Game.Tavern;
using UnityEngine;

namespace Tutorial.Other
{
    public class TutorialTriangle : MonoBehaviour
    {
        Bounds cameraBounds;

        public void Init()
        {
            // Same 1.5-times-view rectangle: half-height times 3, width from the screen aspect.
            var scale = Camera.main.orthographicSize * 3f;
            var width = scale * Screen.width / Screen.height;
            var height = scale;

            cameraBounds = new Bounds(Camera.main.transform.position, new Vector3(width, height, 0));
            gameObject.SetActive(false);
        }

        public Vector3 GetFarPosition()
        {
            float x;
            float y;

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

            return Camera.main.WorldToScreenPoint(new Vector3(x, y));
        }

        public void PointAt(Vector3 position)
        {
            gameObject.SetActive(true);
            transform.localScale = Vector3.one;
            position = Camera.main.WorldToScreenPoint(position);
            // Starts 50 screen units above the target and yoyos endlessly down to 30 above and
            // back, each leg taking 0.6 s.
            transform.position = position + Vector3.up * 50;
            transform.DOMoveY(position.y + 30, 0.6f).SetEase(Ease.InOutExpo).SetLoops(-1, LoopType.Yoyo);
        }

        public void Stop()
        {
            // DOKill removes every tween on this transform, including the endless bob, before
            // hiding.
            transform.DOKill();
            gameObject.SetActive(false);
        }
    }
}
