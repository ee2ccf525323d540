/*
 * Checks Escape each frame, which Unity reports for the Android Back button, and raises the static
 * BackPressEvent for all subscribers.
 */
using System;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Кнопка "Назад" устройства
    /// </summary>
    public class BackPressHandler : MonoBehaviour
    {
        public static event Action BackPressEvent;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                BackPressEvent?.Invoke();
        }
    }
}
