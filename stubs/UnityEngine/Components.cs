// Stand-in for the Unity engine (not Unity itself): the built-in components that src/ uses, each
// doing plainly what the scripts rely on. Nothing is drawn or heard; the world has no geometry
// but the ground at y = 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // A plain perspective projection from the camera's transform onto an 800 x 480 screen.
        public Vector3 WorldToScreenPoint(Vector3 worldPosition)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (worldPosition - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            float depth = Math.Abs(p.z) < 1e-3f ? 1e-3f : p.z;
            return new Vector3(Screen.width / 2f + p.x * focal / depth, Screen.height / 2f + p.y * focal / depth, p.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Renderer : Behaviour { }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class BoxCollider : Behaviour { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    // A body that uses gravity falls; on reaching the ground it gets OnCollisionEnter once.
    public class Rigidbody : Behaviour
    {
        public bool useGravity;
        float fallSpeed;
        bool landed;

        internal void Simulate(float deltaTime)
        {
            if (!useGravity || landed) return;
            fallSpeed += 9.81f * deltaTime;
            Vector3 p = transform.position;
            p.y -= fallSpeed * deltaTime;
            if (p.y <= 0)
            {
                p.y = 0;
                landed = true;
            }
            transform.position = p;
            if (landed)
                gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = p } } },
                    SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class Physics
    {
        // The stand-in world has no level geometry, so nothing blocks a line of sight.
        public static bool Linecast(Vector3 start, Vector3 end, LayerMask layerMask) { return false; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return name == "Base Layer." + state; }
    }

    // Plays named states; a state may carry an animation event (function, seconds), which the
    // scene gives it and which reaches the object unless another state is played first or the
    // animator is disabled.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, KeyValuePair<string, float>> events = new Dictionary<string, KeyValuePair<string, float>>();
        string state, pendingEvent;
        float eventTime;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        public void Play(string stateName)
        {
            state = stateName;
            pendingEvent = null;
            if (enabled && events.TryGetValue(stateName, out var e))
            {
                pendingEvent = e.Key;
                eventTime = e.Value;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

        // The host's side: an animation event on a state.
        public void AddEvent(string stateName, string function, float seconds)
        {
            events[stateName] = new KeyValuePair<string, float>(function, seconds);
        }

        internal void Advance(float deltaTime)
        {
            if (!enabled) pendingEvent = null;
            if (pendingEvent == null) return;
            eventTime -= deltaTime;
            if (eventTime > 0) return;
            string function = pendingEvent;
            pendingEvent = null;
            gameObject.SendMessage(function);
        }

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    // Moves its object in a straight line toward the destination at speed units a second. A new
    // destination's path is pending, with no remaining distance, until the agent's next update.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasPath, moving;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = moving = pathPending = true;
        }

        public bool pathPending { get; private set; }

        // Halts and drops the path; Resume goes on along the last one set.
        public void Stop() { moving = false; }
        public void Resume() { moving = hasPath; }

        public float remainingDistance { get { return moving && !pathPending ? Vector3.Distance(transform.position, destination) : 0; } }

        internal void Advance(float deltaTime)
        {
            pathPending = false;
            if (!enabled || !moving) return;
            Vector3 d = destination - transform.position;
            float step = speed * deltaTime;
            transform.position = d.magnitude <= step ? destination : transform.position + d.normalized * step;
        }
    }
}
