/*
 * Drops the window in from above. Show sets its y to the parent's height and tweens it to 0, and
 * Close tweens it down to minus that height while the base class fades the group.
 */
using CoreScripts.BaseScripts;
using DG.Tweening;

namespace UI.Popups.Core.AnimatedPopups
{
    public class FallingPopup : BasePopup
    {
        protected override void Show()
        {
            PopupWindowRectTransform.anchoredPosition = PopupWindowRectTransform.anchoredPosition.SetY(ParentRectTransform.sizeDelta.y);
            // Unscaled time lets the drop play even when timeScale is zero.
            PopupWindowRectTransform.DOAnchorPosY(0, AnimTimeAppear).SetEase(EasyShow).SetUpdate(true);
            base.Show();
        }

        public override void Close()
        {
            PopupWindowRectTransform.DOAnchorPosY(-ParentRectTransform.sizeDelta.y, AnimTimeDisappear).SetEase(EasyClose);
            base.Close();
        }
    }
}
