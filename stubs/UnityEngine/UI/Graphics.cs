// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    // Nothing is drawn: the mesh helpers and effects hold no vertices.
    public class VertexHelper
    {
        public void Clear() { }
        public void FillMesh(Mesh mesh) { }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { }
        public void SetUIVertex(UIVertex vertex, int i) { }
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color _color = Color.white;
        [SerializeField] bool _raycastTarget = true;
        [SerializeField] Material _material;

        /// <summary>
        /// Setting the color never calls `SetVerticesDirty` here, unlike Unity, which marks the
        /// vertices dirty when the color changes, so an override of that method is not notified.
        /// </summary>
        public virtual Color color { get { return _color; } set { _color = value; } }
        public virtual bool raycastTarget { get { return _raycastTarget; } set { _raycastTarget = value; } }
        // Without a material of its own a graphic uses the shared default UI material, never null.
        public virtual Material material { get { return _material != null ? _material : DefaultMaterial; } set { _material = value; } }
        static Material _defaultMaterial;
        static Material DefaultMaterial { get { return _defaultMaterial ??= new Material((Shader)null) { name = "Default UI Material" }; } }

        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite _sprite;
        [SerializeField] float _fillAmount = 1f;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string _text = "";

        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField] bool _useGraphicAlpha = true;

        public bool useGraphicAlpha { get { return _useGraphicAlpha; } set { _useGraphicAlpha = value; } }
        public override void ModifyMesh(VertexHelper vh) { }
    }
}
