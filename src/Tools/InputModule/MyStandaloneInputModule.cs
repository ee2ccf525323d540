using UnityEngine.EventSystems;

namespace Tools.InputModule
{
    /// <summary>
    /// Модуль ввода сцены (на него ссылается TutorialController)
    /// </summary>
    public class MyStandaloneInputModule : StandaloneInputModule
    {
    }
}
