// Stand-in for the Unity engine's rendering objects: they draw nothing and keep what the scripts set (sprite, colour, text, alpha).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        // Host API: a blank placeholder sprite with a name.
        public Sprite(string name) => this.name = name;
    }

    public class Texture2D : Object
    {
        // A blank placeholder; the size isn't kept.
        public Texture2D(int width, int height)
        {
        }
    }

    public class Renderer : Component
    {
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public void GetPropertyBlock(MaterialPropertyBlock dest) => block.CopyTo(dest);

        public void SetPropertyBlock(MaterialPropertyBlock properties) => properties.CopyTo(block);
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }

        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// Only float values are kept, and this stub can't read them back, unlike Unity's block with
    /// GetFloat and setters for colours, vectors and textures.
    /// </summary>
    public class MaterialPropertyBlock
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        internal void CopyTo(MaterialPropertyBlock dest)
        {
            dest.floats.Clear();
            foreach (var pair in floats)
                dest.floats[pair.Key] = pair.Value;
        }
    }

    public class TextMesh : Component
    {
        [field: SerializeField] public string text { get; set; } = "";

        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class BoxCollider2D : Component
    {
        [field: SerializeField] public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class CanvasGroup : Component
    {
        [field: SerializeField] public float alpha { get; set; } = 1f;

        [field: SerializeField] public bool blocksRaycasts { get; set; } = true;

        [field: SerializeField] public bool interactable { get; set; } = true;
    }
}
