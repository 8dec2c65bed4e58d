// Stand-in for the Unity engine (UnityEngine): camera, sprites, animator clips, sound (printed, one
// line per sound played) and the vector types. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Engine.All<Camera>().Find(c => c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Treats the camera as unrotated and orthographic and ignores position.z, so the
            // result keeps the camera's own z. Unity uses the full projection and takes z as the
            // distance from the camera.
            return transform.position + new Vector3((position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (position.y / Screen.height - 0.5f) * 2 * orthographicSize);
        }
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        private List<(string state, float length, string functionName)> clips = new List<(string, float, string)>();
        private int current = -1;
        private float time;

        // Host-side, not Unity's: a clip of the given length; one with a function name sends that
        // message to its object once when it ends, one without loops.
        public void AddClip(string state, float length, string functionName = null)
        {
            clips.Add((state, length, functionName));
        }

        public void Play(string stateName)
        {
            Play(stateName, 0, 0);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            current = clips.FindIndex(c => c.state == stateName);
            time = current < 0 ? 0 : normalizedTime * clips[current].length;
        }

        public void SetTrigger(string name)
        {
            // Plays the state with the trigger's name, unlike Unity, where a trigger is a
            // parameter that only transitions react to.
            Play(name);
        }

        internal override void Woken()
        {
            if (enabled && clips.Count > 0)
            {
                Play(clips[0].state);
            }
        }

        internal void Tick()
        {
            if (current < 0 || !enabled)
            {
                return;
            }
            (string state, float length, string functionName) = clips[current];
            time += Time.deltaTime;
            if (time < length - 0.001f)
            {
                return;
            }
            if (functionName == null)
            {
                time -= length;
            }
            else
            {
                current = -1;
                gameObject.SendMessage(functionName);
            }
        }
    }

    public class AudioClip : Object
    {
        // Host-side: a named sound.
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, panStereo;
        public bool playOnAwake = true;

        public override bool enabled
        {
            get { return base.enabled; }
            set
            {
                bool was = base.enabled;
                base.enabled = value;
                if (value && !was && gameObject.Live)
                {
                    Woken();
                }
            }
        }

        internal override void Woken()
        {
            if (enabled && playOnAwake && clip)
            {
                Play();
            }
        }

        public void Play()
        {
            Sound(clip, volume, panStereo);
        }

        // Nothing is heard, so there is nothing to stop.
        public void Stop()
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // The position is ignored here. Unity plays the clip from a temporary object at that
            // point.
            Sound(clip, volume, 0);
        }

        private static void Sound(AudioClip clip, float volume, float pan)
        {
            Debug.Log("[audio] " + clip.name + " volume " + volume * AudioListener.volume + " pan " + pan);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
