// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float _alpha = 1f;
        [SerializeField] bool _interactable = true;
        [SerializeField] bool _blocksRaycasts = true;

        /// <summary>
        /// Setting `alpha` fades nothing here, unlike Unity, where it multiplies the alpha of the
        /// graphics below.
        /// </summary>
        public float alpha { get { return _alpha; } set { _alpha = value; } }
        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public bool blocksRaycasts { get { return _blocksRaycasts; } set { _blocksRaycasts = value; } }
    }

    public sealed class CanvasRenderer : Component { }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour { }
}
