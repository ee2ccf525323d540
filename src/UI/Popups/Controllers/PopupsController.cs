/*
 * Base for scene popup controllers. It opens popups through the PopupsManager, tracks which are
 * active, and raises a count-changed event whenever that list grows or shrinks. Init must be
 * called for back presses to reach OnBackPressHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tools;
using UI.Popups.Core;
using UI.Popups.Enums;
using UnityEngine;

namespace UI.Popups.Controllers
{
	public abstract class PopupsController : MonoBehaviour
	{
		[SerializeField] private PopupsManager popupsManager;

		private List<BasePopup> activePopups = new List<BasePopup>();

		public event Action ChangedCountOfActivePopupEvent;

		public void Init()
		{
			BackPressHandler.BackPressEvent += OnBackPressHandler;
		}

		private void OnDestroy()
		{
			ChangedCountOfActivePopupEvent = null;
		}

		protected BasePopup OpenPopup(TypePopup type)
		{
			BasePopup basePopup = popupsManager.OpenPopup(type);
			basePopup.SafeShow();
			// This handler is added after PopupsManager's own handler, so that one runs first. The
			// removal still runs even though Dispose clears ClosedEvent, because the invoked
			// delegate was read beforehand.
			basePopup.ClosedEvent += popupTemp =>
			{
				activePopups.Remove(popupTemp);
				ChangedCountOfActivePopupEvent?.Invoke();
			};

			activePopups.Add(basePopup);
			ChangedCountOfActivePopupEvent?.Invoke();
			return basePopup;
		}

		public T GetActivePopup<T>() where T : BasePopup
		{
			// Gives the first active popup of type T, or null if there is none.
			BasePopup basePopup = activePopups.FirstOrDefault(x => x is T);
			return (T)basePopup;
		}

		protected abstract void OnBackPressHandler();
	}
}
