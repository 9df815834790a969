// Stand-in for the Unity engine, not Unity itself: sound, animation, physics, meshes, GUI and UI
// components. What a player would see or hear is printed, one line each.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            // Prints instead of playing, and skips the clip at volume 0, which Unity plays
            // unheard.
            if (AudioListener.volume > 0)
            {
                Console.WriteLine($"[Sound] {clip.name}");
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;

        public void Play(string stateName)
        {
            Console.WriteLine($"[Anim] {name}: {stateName}");
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            // Always hits nothing; Unity returns the colliders along the ray.
            return new RaycastHit[0];
        }
    }

    public class Mesh : Object
    {
        public int vertexCount;

        public void CombineMeshes(CombineInstance[] combine)
        {
            // Only sums vertex counts; Unity merges the meshes, placed by each transform.
            vertexCount = combine.Sum(c => c.mesh.vertexCount);
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class MeshRenderer : Component
    {
        public Material[] sharedMaterials = new Material[0];

        /// <summary>
        /// The shared array itself; Unity gives this renderer its own copies.
        /// </summary>
        public Material[] materials => sharedMaterials;
    }

    public class SkinnedMeshRenderer : Component
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a shader here; Unity gives null for an unknown one.
            return new Shader { name = name };
        }
    }

    public class Font : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string _text = string.Empty;
        public Font font;

        public string text
        {
            get => _text;
            set
            {
                if (value != _text)
                {
                    Console.WriteLine($"[Text] {name}: {value}");
                }
                _text = value;
            }
        }
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
