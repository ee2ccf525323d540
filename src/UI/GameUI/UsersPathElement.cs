/*
 * Shows or hides its own object. ShowAsNew also pulses it from 1.3 scale down to 1 over 0.3 s,
 * restarting three times.
 */
using DG.Tweening;
using UnityEngine;

namespace UI.GameUI
{
    public class UsersPathElement : MonoBehaviour
    {
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void ShowAsNew()
        {
            gameObject.SetActive(true);
            transform.localScale = Vector3.one * 1.3f;
            transform.DOScale(1, 0.3f).SetLoops(3);
        }
    }
}
