// Stand-in for the Unity engine's UI and events: images, texts, buttons and UnityEvent.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public Sprite sprite;
        public float fillAmount = 1f;
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Moves its transform straight toward the destination at speed: there is no mesh.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination.HasValue)
            {
                Vector3 way = destination.Value - transform.position;
                float step = speed * Time.deltaTime;
                // Faces the destination at once and ignores angularSpeed and acceleration, where
                // Unity's agent turns at that rate and speeds up gradually; SetDestination also
                // never reports a missing path.
                transform.LookAt(destination.Value);
                transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
            }
        }
    }
}
