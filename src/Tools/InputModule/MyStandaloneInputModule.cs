using UnityEngine;

namespace Tools.InputModule
{
    /// <summary>
    /// Модуль ввода сцены (на него ссылается TutorialController)
    /// </summary>
    public class MyStandaloneInputModule : MonoBehaviour
    {
    }
}
