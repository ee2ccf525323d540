/*
 * Shows one value as text, replacing the label's contents on each SetData call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameUI
{
    public class InfoBlock : MonoBehaviour
    {
        [SerializeField] protected Text ValueText;

        public void SetData(string value)
        {
            ValueText.text = value;
        }
    }
}
