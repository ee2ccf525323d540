/*
 * Looks up a unit's sprite and name by id from two serialized arrays, with ids past the end
 * falling back to the last entry.
 */
using UnityEngine;

namespace Game.Units
{
	public class DataBaseOfUnits : MonoBehaviour
	{
        [SerializeField]
        private Sprite[] db;
        [SerializeField]
        private string[] names;

        public Sprite GetUnit(int idUnit)
        {
            
            // With 5 sprites, ids 4 and 9 both return db[4]; the names lookup also uses the sprite
            // count as its bound.
            return idUnit + 1 >= GetNumberOfUnits ? db[GetNumberOfUnits - 1] : db[idUnit];
        }

        public string GetUnitName(int idUnit)
        {
            return idUnit + 1 >= GetNumberOfUnits ? names[GetNumberOfUnits - 1] : names[idUnit];
        }

        public bool IsUnitExistInDataBase(int idUnit)
        {
            return idUnit >= 0 && idUnit < GetNumberOfUnits;
        }
        
        public int GetNumberOfUnits => db.Length;
	}
}
