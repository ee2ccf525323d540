/*
 * Maps each popup type to a prefab assigned in the inspector, and PopupsManager instantiates
 * whatever is returned.
 */
using UI.Popups.Core;
using UI.Popups.Enums;
using UnityEngine;

namespace UI.Popups.Controllers
{
	public class DataBaseOfPopups : MonoBehaviour
	{
		[SerializeField] private BasePopup startCollectPopupPrefab;
		[SerializeField] private BasePopup newHeroPopupPrefab;
		[SerializeField] private BasePopup storePopup;
		[SerializeField] private BasePopup discordPopup;
		[SerializeField] private BasePopup newLocationPopup;
		[SerializeField] private BasePopup noSpacePopup;
		[SerializeField] private BasePopup playerLevelPopup;
		[SerializeField] private BasePopup upgradesPopup;
		[SerializeField] private BasePopup pilotsPopup;

		/// <summary>
		/// Nine types are mapped, one serialized field each.
		/// </summary>
		public BasePopup GetPopupPrefab(TypePopup popup)
		{
			switch (popup)
			{
				case TypePopup.StartCollect:
					return startCollectPopupPrefab;
				case TypePopup.NewHeroPopup:
					return newHeroPopupPrefab;
				case TypePopup.StorePopup:
					return storePopup;
				case TypePopup.DiscordPopup:
					return discordPopup;
				case TypePopup.NewLocation:
					return newLocationPopup;
				case TypePopup.NoSpace:
					return noSpacePopup;
				case TypePopup.PlayerLevelUp:
					return playerLevelPopup;
				case TypePopup.Upgrades:
					return upgradesPopup;
				case TypePopup.Pilots:
					return pilotsPopup;
			}

			// Any type without a case gets null.
			return null;
		}
	}
}
