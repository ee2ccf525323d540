/*
 * Runs the popup lifecycle as a CanvasGroup fade, with a static stack of open popups so that only
 * the top one answers back presses. Init hides the object, stores the parent and subscribes to
 * back presses, and SafeShow activates it and pushes it. Show fades in and then enables input and
 * fires OpenedEvent. Close fades out and then fires ClosedEvent, deactivates and pops. Dispose
 * clears every event and kills the tweens on the window, the group and the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreScripts;
using DG.Tweening;
using Tools;
using UnityEngine;

namespace UI.Popups.Core
{
	[RequireComponent(typeof(CanvasGroup))]
	public class BasePopup : MonoBehaviour, IDisposable
	{
		[Header("Animation settings")] [SerializeField]
		protected RectTransform PopupWindowRectTransform;

		protected CanvasGroup Cg;
		protected RectTransform ParentRectTransform;
		[SerializeField] protected Ease EasyShow = Ease.Linear;
		[SerializeField] protected Ease EasyClose = Ease.Linear;

		protected float AnimTimeAppear = 0.3f;
		protected float AnimTimeDisappear = 0.3f;

		/// <summary>
		/// Shared by every popup, it holds those shown and not yet finished closing.
		/// </summary>
		private static Stack<BasePopup> stackPopups = new Stack<BasePopup>();
		public static int GetCountPopups => stackPopups.Count;

		public static event Action<int> NumberOfPopupsChangedEvent;
		public event Action YesEvent;
		public event Action NoEvent;
		public event Action OpenedEvent;
		public event Action<BasePopup> ClosedEvent;


		public static void Destroy()
		{
			NumberOfPopupsChangedEvent = null;

			// Disposing each stacked popup neither closes nor destroys its object, and the stack
			// is then replaced with an empty one.
			BasePopup[] allPopups = stackPopups.ToArray();
			foreach (BasePopup basePopup in allPopups)
			{
				basePopup.Dispose();
			}

			stackPopups = new Stack<BasePopup>();
		}

		public void Init(RectTransform parentRectTransform)
		{
			Cg = GetComponent<CanvasGroup>();
			// Starts invisible and click-through, so nothing shows before SafeShow.
			Cg.alpha = 0f;
			Cg.blocksRaycasts = false;

			gameObject.SetActive(false);
			ParentRectTransform = parentRectTransform;

			BackPressHandler.BackPressEvent += OnBackPress;

			Init();
		}

		protected virtual void OnBackPress()
		{
			// With more than one popup open, only the top of the stack responds. The later checks
			// skip inactive popups and those mid-animation, whose group is not interactable.
			if (GetCountPopups > 1 && stackPopups.Peek() != this)
			{
				return;
			}

			if (!gameObject.activeInHierarchy)
			{
				return;
			}

			if (!Cg.blocksRaycasts)
			{
				return;
			}

			if (!Cg.interactable)
			{
				return;
			}

			PressNo();
		}

		public void SafeShow()
		{
			// An already-active popup is not pushed a second time.
			if (gameObject.activeInHierarchy)
			{
				return;
			}

			Cg.blocksRaycasts = true;
			// Input stays off until the fade-in completes, while blocksRaycasts keeps clicks from
			// reaching the UI beneath.
			Cg.interactable = false;

			gameObject.SetActive(true);
			stackPopups.Push(this);
			NumberOfPopupsChangedEvent?.Invoke(GetCountPopups);
			Show();
		}

		protected virtual void Init()
		{
		}

		protected virtual void Show()
		{
			Cg.DOFade(1, AnimTimeAppear).SetUpdate(true).OnComplete(OnOpenWindowComplete);
		}

		public virtual void Close()
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}

			// Close locks input during the fade-out but still blocks clicks beneath.
			Cg.blocksRaycasts = true;
			Cg.interactable = false;

			Cg.DOFade(0, AnimTimeDisappear).SetUpdate(true).OnComplete(OnCloseWindowComplete);
		}

		protected virtual void OnOpenWindowComplete()
		{
			Cg.blocksRaycasts = true;
			Cg.interactable = true;

			OpenedEvent?.Invoke();
			// Cleared after firing, so the handlers run once per popup.
			OpenedEvent = null;
		}

		protected virtual void OnCloseWindowComplete()
		{
			ClosedEvent?.Invoke(this);
			ClosedEvent = null;
			gameObject.SetActive(false);

			// Pops whatever is on top, which is not necessarily this popup, and skips the pop when
			// the stack is empty.
			if (stackPopups.Count != 0)
			{
				stackPopups.Pop();
			}

			NumberOfPopupsChangedEvent?.Invoke(GetCountPopups);
		}

		protected virtual void OnPressYes()
		{
		}

		public void PressYes()
		{
			OnPressYes();
			YesEvent?.Invoke();
			// The hook and the event run before the close animation starts.
			Close();
		}

		protected virtual void OnPressNo()
		{
		}

		public void PressNo()
		{
			OnPressNo();
			NoEvent?.Invoke();
			Close();
		}

		public void Dispose()
		{
			YesEvent = null;
			NoEvent = null;
			ClosedEvent = null;
			OpenedEvent = null;
			BackPressHandler.BackPressEvent -= OnBackPress;

			// DOKill by target also stops any tween other code runs on the shared parent.
			Cg.DOKill();
			PopupWindowRectTransform.DOKill();
			ParentRectTransform.DOKill();
		}
	}
}
