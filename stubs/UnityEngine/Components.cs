// Stand-in for the game engine (it cannot run here): the camera, and renderers, sounds, animators,
// texts and UI that keep only the state that would be drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public Color backgroundColor;

        /// <summary>
        /// The first enabled camera on an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject found = PlayerLoop.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null && o.GetComponent<Camera>().enabled);
                return found == null ? null : found.GetComponent<Camera>();
            }
        }
    }

    public sealed class Material : Object
    {
        public Color color = new Color(1, 1, 1);

        public Material()
        {
        }

        /// <summary>
        /// Only the colour is copied here, whereas Unity's copy constructor copies the source's
        /// shader and all its properties.
        /// </summary>
        public Material(Material source)
        {
            color = source.color;
        }
    }

    /// <summary>
    /// Reading material gives this renderer its own copy of the shared material.
    /// </summary>
    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        [System.NonSerialized] private Material own;

        public Material material => own ?? (own = new Material(sharedMaterial));
        public Material[] materials => new[] { material };
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Mesh : Object
    {
        private Vector3[] vertexList = new Vector3[0];
        private Vector3[] normalList = new Vector3[0];
        private Color[] colorList = new Color[0];

        public Vector3[] vertices { get => (Vector3[])vertexList.Clone(); set => vertexList = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])normalList.Clone(); set => normalList = (Vector3[])value.Clone(); }
        public Color[] colors { get => (Color[])colorList.Clone(); set => colorList = (Color[])value.Clone(); }

        internal Mesh Copy()
        {
            return new Mesh { vertexList = vertexList, normalList = normalList, colorList = colorList };
        }
    }

    /// <summary>
    /// Reading mesh gives this filter its own copy of the shared mesh.
    /// </summary>
    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh = new Mesh();
        [System.NonSerialized] private Mesh own;

        public Mesh mesh => own ?? (own = sharedMesh.Copy());
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor = new Color(1, 1, 1);
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only the flag changes and loop is never read, so isPlaying stays true until Stop. In
        /// Unity a system that does not loop stops on its own once its duration and particles run
        /// out.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public float pitch = 1;
        private bool paused;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || paused;
            paused = false;
        }
    }

    public sealed class Animator : Behaviour
    {
        [System.NonSerialized] private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public sealed class Button : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public sealed class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        /// <summary>
        /// Always null in this stub, whereas Unity returns whichever object the event system has
        /// selected.
        /// </summary>
        public GameObject currentSelectedGameObject => null;

        private void OnEnable()
        {
            current = this;
        }

        /// <summary>
        /// Nothing is drawn here, so a ray meets nothing.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
        }

        /// <summary>
        /// Always false in this stub, whereas Unity reports whether the pointer is over an object
        /// that takes events.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }

    public sealed class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace TMPro
{
    public sealed class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public UnityEngine.Color outlineColor;
    }
}
