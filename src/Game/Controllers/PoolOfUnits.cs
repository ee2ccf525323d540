/*
 * Pools Unit instances under a parent transform. Init pre-creates 12 inactive copies of each
 * prefab, and GetUnit hands out the first inactive unit of the requested type, creating another
 * when none is free. A unit counts as free solely by being inactive, so deactivating its
 * GameObject returns it to the pool.
 */
using System.Collections.Generic;
using Game.Enums;
using Game.Units;
using UnityEngine;

namespace Game.Controllers
{
    public class PoolOfUnits : MonoBehaviour
    {
        [SerializeField]
        private Transform parentOfUnits;
        [SerializeField]
        private Unit[] prefabsOfUnits;
        [SerializeField]
        private List<Unit> poolOfUnits;

        public void Init()
        {
            // For example, three prefabs give 36 inactive units after Init.
            poolOfUnits = new List<Unit>();

            for (int i = 0; i < prefabsOfUnits.Length; i++)
            {
                int amount = 12;

                for (int j = 0; j < amount; j++)
                {
                    poolOfUnits.Add(CreateNewUnit(prefabsOfUnits[i]));
                }
            }
        }

        /// <summary>
        /// Uses the first prefab whose type matches and throws UnityException when none does; the
        /// new unit is added to the pool so it is reused later.
        /// </summary>
        private Unit CreateNewUnit(TypeGameUnit typeGameUnit)
        {
            for (int i = 0; i < prefabsOfUnits.Length; i++)
            {
                if (typeGameUnit == prefabsOfUnits[i].GetTypeGameUnit)
                {
                    Unit unit = CreateNewUnit(prefabsOfUnits[i]);
                    unit.gameObject.SetActive(true);
                    poolOfUnits.Add(unit);
                    return unit;
                }
            }

            throw new UnityException($"There isn't a prefab with type {typeGameUnit}");
        }

        private Unit CreateNewUnit(Unit prefab)
        {
            // Deactivated right after instantiation so that a new unit counts as free.
            Unit ship = Instantiate<Unit>(prefab, parentOfUnits);
            ship.gameObject.SetActive(false);
            return ship;
        }

        public Unit GetUnit(TypeGameUnit typeGameUnit, Transform parent)
        {
            Unit unit = null;
            // looking for free unit in pool
            for (int i = 0; i < poolOfUnits.Count; i++)
            {
                if (poolOfUnits[i].gameObject.activeSelf)
                {
                    continue;
                }

                if (poolOfUnits[i].GetTypeGameUnit != typeGameUnit)
                {
                    continue;
                }

                unit = poolOfUnits[i];
                break;
            }

            // creating missing unit
            if (unit == null)
            {
                unit = CreateNewUnit(typeGameUnit);
            }

            // PrepareUnit re-parents the unit, zeroes its local position, resets its scale and
            // activates it; activation is what marks it as taken.
            PrepareUnit(unit, parent);
            return unit;
        }

        private void PrepareUnit(Unit unit, Transform parent)
        {
            unit.transform.SetParent(parent);
            unit.transform.localPosition = Vector3.zero;
            unit.transform.localScale = Vector3.one;
            unit.gameObject.SetActive(true);
        }
    }
}
