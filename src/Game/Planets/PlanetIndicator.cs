/*
 * Shows a planet's fill gauge, mails-per-second text and a critical warning, all set through
 * SetValues.
 */
using UnityEngine;

namespace Game.Planets
{
    public class PlanetIndicator : MonoBehaviour
    {
        [SerializeField] private TextMesh mpsText;
        [SerializeField] private Renderer renderer;
        [SerializeField] private SpriteRenderer amountRenderer;
        [SerializeField] private Color amountBaseColor;

        [SerializeField] private GameObject criticalArrows;

        /// <summary>
        /// Created lazily on the first SetValues call and reused; each update reads the renderer's
        /// current block first so only _Angle changes.
        /// </summary>
        MaterialPropertyBlock gradientMap;

        public void SetValues(float amount, string mps, bool isCritical)
        {
            if (gradientMap == null)
                gradientMap = new MaterialPropertyBlock();

            mpsText.text = mps;

            renderer.GetPropertyBlock(gradientMap);
            gradientMap.SetFloat("_Angle", amount);
            renderer.SetPropertyBlock(gradientMap);
            criticalArrows.SetActive(isCritical);
            // The critical state turns text and gauge red and shows the arrows; otherwise the
            // gauge returns to its serialized base colour.
            mpsText.color = isCritical ? Color.red : Color.white;
            amountRenderer.color = isCritical ? Color.red : amountBaseColor;
        }
    }
}
