/*
 * Plain stand-in for the Unity engine: the built-in components and assets. Nothing is drawn or
 * heard; cameras project by a real pinhole model on Screen.width/height, a rigidbody with gravity
 * falls, an animation clip plays for a fixed length, particle systems keep their play state.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /* The enabled camera tagged MainCamera, else the first enabled camera. */
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Behaviour b in Engine.behaviours)
                {
                    Camera c = b as Camera;
                    if (c != null && !c.destroyed && c.enabled && c.gameObject.activeInHierarchy)
                    {
                        if (c.gameObject.tag == "MainCamera")
                        {
                            return c;
                        }
                        first = first ?? c;
                    }
                }
                return first;
            }
        }

        Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        /* Pixels per world unit at distance 1 (perspective) or in total (orthographic). */
        float Scale
        {
            get
            {
                float half = pixelRect.height / 2f;
                return orthographic ? half / orthographicSize : half / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect r = pixelRect;
            float k = orthographic ? Scale : Scale / local.z;
            return new Vector3(r.x + r.width / 2f + local.x * k, r.y + r.height / 2f + local.y * k, local.z);
        }

        /* position.z is the distance in front of the camera. */
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            float k = orthographic ? Scale : Scale / position.z;
            Vector3 local = new Vector3((position.x - r.x - r.width / 2f) / k, (position.y - r.y - r.height / 2f) / k, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
            }
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            if (propertyName == "_MainTex")
            {
                mainTextureOffset = offset;
            }
        }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled = true;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;

        internal void Step(float dt)
        {
            if (destroyed || !gameObject.activeInHierarchy || !useGravity)
            {
                return;
            }
            velocity += new Vector3(0f, -9.81f, 0f) * dt;
            transform.position += velocity * dt;
        }
    }

    /* Clips are names only; each plays for ClipLength seconds of game time. */
    public class Animation : Behaviour
    {
        public const float ClipLength = 1f;
        string current;
        float startTime;

        public bool Play(string animation)
        {
            current = animation;
            startTime = Time.time;
            return true;
        }

        public void CrossFade(string animation)
        {
            if (!IsPlaying(animation))
            {
                Play(animation);
            }
        }

        public bool IsPlaying(string name)
        {
            return current == name && Time.time - startTime < ClipLength;
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        bool playing;
        float startTime;
        float stoppedAt;

        public bool isPlaying { get { return playing && time < duration; } }

        public float time { get { return playing ? Time.time - startTime : stoppedAt; } }

        public void Play()
        {
            if (!playing)
            {
                playing = true;
                startTime = Time.time - stoppedAt;
            }
        }

        public void Stop()
        {
            stoppedAt = time;
            playing = false;
        }

        public void Clear()
        {
            stoppedAt = 0f;
            startTime = Time.time;
        }
    }

    /* No output: play state and mute are kept. */
    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /* Keys joined by straight lines; outside the keys the end values hold. */
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
