/*
 * Moves a launched shuttle around a circle of radiusOfOrbit about the given center. Each frame it
 * advances its angle by the shuttle's orbital speed from Balance times the shared SpeedMultiplier,
 * and it calls the launch callback once per full 360 degrees. Launch sets the data that Update
 * reads before it activates the object. Stop clears that data while it deactivates the object, so
 * Update runs only between the two calls.
 */
using System;
using CoreScripts;
using CoreScripts.PlayerData.SaveModels.GameItems;
using UnityEngine;

namespace Game.Space
{
    /// <summary>
    /// Корабль на орбите планеты: облет длится 360 / скорость / SpeedMultiplier секунд
    /// </summary>
    public class SpaceShuttle : MonoBehaviour
    {
        public static float SpeedMultiplier = 1f;

        [SerializeField]
        private float radiusOfOrbit = 1.5f;

        private Vector3 centerOfOrbit;
        private float angle;
        private Action<SpaceShuttle> onOrbitComplete;

        public ShuttleGameUnitData Data { get; private set; }

        public void Launch(ShuttleGameUnitData data, Vector3 centerOfOrbit, Action<SpaceShuttle> onOrbitComplete)
        {
            Data = data;
            this.centerOfOrbit = centerOfOrbit;
            this.onOrbitComplete = onOrbitComplete;
            angle = 0;
            gameObject.SetActive(true);
        }

        public void Stop()
        {
            Data = null;
            gameObject.SetActive(false);
        }

        private void Update()
        {
            angle += Balance.GetOrbitalSpeed(Data.GetId) * SpeedMultiplier * Time.deltaTime;

            if (angle >= 360f)
            {
                // Subtracting keeps the overshoot: 362 becomes 2, so the next lap is not made
                // shorter.
                angle -= 360f;
                onOrbitComplete(this);
            }

            transform.position = Vector3.Lerp(transform.position,
                centerOfOrbit + new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * radiusOfOrbit, 0.5f);
        }
    }
}
