/*
 * Component whose Init starts a coroutine that waits one second and then asks TimeController to
 * check timers, repeating while the object is active. Calling Init twice starts two loops.
 */
using System.Collections;
using UnityEngine;

namespace Dordevel.Time_Management.Core
{
    /// <summary>
    /// Раз в секунду проверяет таймеры игрока
    /// </summary>
    public class CounterOfSecond : MonoBehaviour
    {
        public void Init()
        {
            StartCoroutine(Counting());
        }

        private IEnumerator Counting()
        {
            var second = new WaitForSeconds(1.0f);

            while (true)
            {
                yield return second;
                TimeController.Instance.CheckTimers();
            }
        }
    }
}
