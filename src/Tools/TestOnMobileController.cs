using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Панель для проверки игры на устройстве: видна только в тестовой сборке
    /// </summary>
    public class TestOnMobileController : MonoBehaviour
    {
        [SerializeField] private bool isTestBuild;

        public void Init()
        {
            gameObject.SetActive(isTestBuild);
        }
    }
}
