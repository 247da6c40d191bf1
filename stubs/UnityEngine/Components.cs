// Stand-in for the Unity engine's built-in components that the scripts use: Camera, AudioSource,
// ParticleSystem, Animation, colliders and Physics (sphere overlaps and OnTriggerEnter).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        bool m_Playing;

        // Plays until stopped or until another Play replaces the clip.
        public bool isPlaying { get { return m_Playing && clip != null; } }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animation : Behaviour
    {
    }

    public class Collider : Behaviour
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Behaviour
    {
    }

    public static class Physics
    {
        static readonly HashSet<(SphereCollider, SphereCollider)> s_Touching = new HashSet<(SphereCollider, SphereCollider)>();

        static List<SphereCollider> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(go => go.m_Components).OfType<SphereCollider>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// Only enabled SphereColliders are found, measured from transform.position with an
        /// unscaled radius; Unity's OverlapSphere also finds other collider shapes and applies the
        /// collider's center and the object's scale.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray<Collider>();
        }

        // Sends OnTriggerEnter to both objects once, when two colliders come to overlap.
        internal static void Step()
        {
            // Any two enabled sphere colliders raise OnTriggerEnter here, where Unity sends it
            // only when one of them is a trigger and a Rigidbody is involved.
            List<SphereCollider> all = Colliders();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Vector3.Distance(all[i].transform.position, all[j].transform.position) <= all[i].radius + all[j].radius)
                        now.Add((all[i], all[j]));
            foreach ((SphereCollider a, SphereCollider b) in now.Where(p => !s_Touching.Contains(p)).ToList())
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }
    }
}
