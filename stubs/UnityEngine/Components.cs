/*
 * A stand-in for the Unity engine: camera, sprites, renderers, animator, audio, pointer events and
 * the in-app purchase button. Nothing is drawn or heard: sprites and clips are blank placeholders
 * with a name, and audio sources record what would sound.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera on a fixed screen of ScreenWidth by ScreenHeight pixels.</summary>
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1280f;
        public const float ScreenHeight = 720f;

        [SerializeField]
        private float size = 5f;

        public float orthographicSize
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components)
                {
                    if (c is Camera cam && cam.enabled && cam.gameObject.CompareTag("MainCamera") && cam.gameObject.activeInHierarchy)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * size / ScreenHeight;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - ScreenWidth / 2) * unit, p.y + (position.y - ScreenHeight / 2) * unit, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2f * size / ScreenHeight;
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / unit + ScreenWidth / 2, (position.y - p.y) / unit + ScreenHeight / 2, position.z - p.z);
        }
    }

    /// <summary>A blank placeholder with a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public readonly Vector2 size;

        public Sprite(string name, float width = 1f, float height = 1f)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        private int order;
        [SerializeField]
        private string layerName = "Default";

        public int sortingOrder
        {
            get { return order; }
            set { order = value; }
        }

        public string sortingLayerName
        {
            get { return layerName; }
            set { layerName = value; }
        }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite image;
        [SerializeField]
        private Color tint = Color.white;

        public Sprite sprite
        {
            get { return image; }
            set { image = value; }
        }

        public Color color
        {
            get { return tint; }
            set { tint = value; }
        }

        /// <summary>Flat bounds round the position: the sprite's size times the scale.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = image == null ? Vector2.zero : image.size;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    /// <summary>
    /// Keeps its parameters. A scene may add animation events: a message sent to the object some
    /// time after a parameter is set or a state is played.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        [SerializeField]
        private List<AnimationEvent> events = new List<AnimationEvent>();

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            if (value)
            {
                Fire(name);
            }
        }

        public void SetTrigger(string name)
        {
            SetBool(name, true);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Fire(stateName);
        }

        /// <summary>For the example: after parameterOrState, the message is sent delay seconds later.</summary>
        public void AddEvent(string parameterOrState, float delay, string message)
        {
            events.Add(new AnimationEvent { key = parameterOrState, delay = delay, message = message });
        }

        private void Fire(string key)
        {
            foreach (AnimationEvent e in events)
            {
                if (e.key == key && gameObject.activeInHierarchy)
                {
                    Engine.StartRoutine(this, SendLater(e));
                }
            }
        }

        private IEnumerator SendLater(AnimationEvent e)
        {
            yield return new WaitForSeconds(e.delay);
            gameObject.SendMessage(e.message);
        }

        private class AnimationEvent
        {
            public string key;
            public float delay;
            public string message;
        }
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Records in played each clip that would sound: what plays while it is not muted.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Record(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Record(clip);
        }

        private void Record(AudioClip clip)
        {
            if (clip != null && !mute)
            {
                played.Add(clip);
            }
        }
    }

    /// <summary>Pointer down and up on a UI control, as the scene wires them.</summary>
    public class EventTrigger : Behaviour
    {
        public UnityEvent onPointerDown = new UnityEvent();
        public UnityEvent onPointerUp = new UnityEvent();
    }

    /// <summary>
    /// The in-app purchase button of Unity's purchasing package. There is no store: a click on the
    /// button's Button always ends in onPurchaseFailed, so the game stays unpaid.
    /// </summary>
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public UnityEvent onPurchaseComplete = new UnityEvent();
        public UnityEvent onPurchaseFailed = new UnityEvent();

        private void Awake()
        {
            UI.Button button = GetComponent<UI.Button>();
            if (button != null)
            {
                button.onClick.AddListener(Purchase);
            }
        }

        private void Purchase()
        {
            Debug.Log("Purchase of " + productId + " failed: no store is reachable");
            onPurchaseFailed.Invoke();
        }
    }
}
