/*
 * Grows the window from startScale to full size on show and shrinks it back on close, alongside
 * the base fade.
 */
using DG.Tweening;
using UnityEngine;

namespace UI.Popups.Core.AnimatedPopups
{
    public class ScaleGrowingPopup : BasePopup
    {
        [Header("Settings of popup window")]
        [SerializeField] private float startScale = 0.05f;

        protected override void Init()
        {
            // Sets both durations to 0.25 s before the base Init, replacing the base default of
            // 0.3 s.
            AnimTimeAppear = AnimTimeDisappear = 0.25f;
            base.Init();
        }

        protected override void Show()
        {
            // The scale is reset on each show, so a reopened window starts small again.
            PopupWindowRectTransform.localScale = new Vector3(startScale, startScale, startScale);
            PopupWindowRectTransform.DOScale(1, AnimTimeAppear).SetEase(EasyShow).SetUpdate(true);
            base.Show();
        }

        public override void Close()
        {
            PopupWindowRectTransform.DOScale(startScale, AnimTimeDisappear).SetEase(EasyClose);
            base.Close();
        }
    }
}
