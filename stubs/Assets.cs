// Stand-in for the Unity engine: plain assets and the components that hold them (materials,
// renderers, sprites, particles, halos, sounds, resources, colliders). Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color")
            {
                color = value;
            }
        }
    }

    public class Renderer : Component
    {
        private Material _material;
        [NonSerialized] private bool own;

        /// <summary>Copied the first time it is read, so that this renderer has its own, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (_material != null && !own)
                {
                    _material = new Material(_material) { name = _material.name + " (Instance)" };
                    own = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                own = false;
            }
        }

        public Material sharedMaterial { get { return _material; } set { _material = value; own = false; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;

        public void Play()
        {
        }
    }

    public class Halo : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>There is no sound device: it keeps the names of what it played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public List<string> played = new List<string>();

        public void Play()
        {
            if (clip != null)
            {
                played.Add(clip.name);
            }
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null)
            {
                played.Add(clip.name);
            }
        }
    }

    public static class Resources
    {
        /// <summary>A blank clip named after the path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            return new AudioClip(path);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A trigger sphere; radius is in world units.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }
}
