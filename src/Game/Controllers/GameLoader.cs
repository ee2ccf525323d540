using CoreScripts;
using CoreScripts.PlayerData;
using UnityEngine;

namespace Game.Controllers
{
    /// <summary>
    /// Запуск игры: последним в Start сцены загружает баланс, затем данные игрока (их загрузка запускает MainGameController)
    /// </summary>
    [DefaultExecutionOrder(1000)]
    public class GameLoader : MonoBehaviour
    {
        [SerializeField] private string balanceLink;

        private void Start()
        {
            RemoteBalance.csvLink = balanceLink;
            RemoteBalance.FetchCurrentRemoteBalance();
            PlayerData.Init();
        }
    }
}
