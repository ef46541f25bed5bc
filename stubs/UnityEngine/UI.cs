// Stand-in for the Unity engine: UnityEngine.UI (Text, Image, Slider, Button), UnityEngine.AI (NavMeshAgent).
using System;

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
    }

    public sealed class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public sealed class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public sealed class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    // Moves straight toward its destination each physics step until inside stoppingDistance or stopped.
    public sealed class NavMeshAgent : Behaviour
    {
        public float stoppingDistance, speed = 3.5f;
        internal Vector3? destination;
        internal bool stopped;

        /// <summary>
        /// Always returns true in this stub, while Unity returns false when the destination request
        /// fails, for example with no NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public void Stop() => stopped = true;

        internal void Move(float deltaTime)
        {
            if (destination == null || stopped || !enabled)
                return;
            Vector3 toTarget = destination.Value - transform.position;
            float distance = toTarget.magnitude;
            if (distance > stoppingDistance)
                transform.position += toTarget * (Math.Min(speed * deltaTime, distance) / distance);
        }
    }
}
