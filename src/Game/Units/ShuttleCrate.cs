/*
 * Crate form of a shuttle. Init builds shuttle data from the crate's id and unique id, and the
 * first time a crate is shown it plays a fall-in animation, recorded through the crate data's Fell
 * flag.
 */
using System;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using DG.Tweening;
using Game.Enums;
using UnityEngine;

namespace Game.Units
{
	public class ShuttleCrate : UnitShuttle
	{
		public override TypeGameUnit GetTypeGameUnit => TypeGameUnit.Box;

		public override void Init(GameUnitData data)
		{
			var crateData = data as CrateGameUnitData;
			ShuttleData = new ShuttleGameUnitData(crateData.GetId, crateData.GetUniqId);
			ShuttleData.RefreshMaxMailValue();
			
			if (!crateData.Fell)
			{
				FallDown();
				crateData.Fell = true;
			}
		}

		public void FallDown()
		{
			var duration = 3;
			var landingHeight = skin.transform.localPosition.y;
			// The skin starts 80 units above its resting spot and drops back over 3 seconds,
			// easing in, after a random delay of up to one second.
			skin.transform.localPosition += Vector3.up * 80;
			skin.transform.DOLocalMoveY(landingHeight, duration).SetDelay(UnityEngine.Random.Range(0f, 1f)).SetEase(Ease.InQuad);
		}
	}
}
