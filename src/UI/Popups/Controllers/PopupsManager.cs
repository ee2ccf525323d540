/*
 * Creates popup instances from the prefab database under one parent, resets their position and
 * scale, and initialises them hidden. It destroys each one when its close completes.
 */
using UI.Popups.Core;
using UI.Popups.Enums;
using UnityEngine;

namespace UI.Popups.Controllers
{
	public class PopupsManager : MonoBehaviour
	{
		[SerializeField] private RectTransform popupsParent;
		[SerializeField] private DataBaseOfPopups dataBaseOfPopups;


		public BasePopup OpenPopup(TypePopup popup)
		{
			BasePopup popupPrefab = dataBaseOfPopups.GetPopupPrefab(popup);
			BasePopup basePopup = Instantiate(popupPrefab, popupsParent);
			basePopup.transform.localPosition = Vector3.zero;
			basePopup.transform.localScale = Vector3.one;
			
			// Subscribed before Init so cleanup runs on close. Dispose detaches the back-press
			// handler and tweens before the object is destroyed.
			basePopup.ClosedEvent += ClosedPopupHandler;
			
			basePopup.Init(popupsParent);

			return basePopup;
		}

		private void ClosedPopupHandler(BasePopup popupObject)
		{
			popupObject.Dispose();
			Destroy(popupObject.gameObject);
		}
	}
}
