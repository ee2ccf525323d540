/*
 * Space section of the save: ten shuttle slots, null when empty, the current location id, and one
 * open place.
 */
using CoreScripts.PlayerData.SaveModels.GameItems;

namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class PlayerSpaceData
    {
        public ShuttleGameUnitData[] Places = new ShuttleGameUnitData[10];
        public uint ActualIdLocation;
        public int OpenedSpacePlaces = 1;
    }
}
