// Stand-in for the Unity engine's UnityEngine.Rigidbody2D. There is no simulation: the settings are
// stored, and MovePosition moves the object's transform (x and y) in the physics step that follows
// the FixedUpdate it was called in, as the engine does; position reads the transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        private static readonly List<Rigidbody2D> s_Moving = new List<Rigidbody2D>();

        private Vector2 m_Target;

        public float angularVelocity { get; set; }

        public float gravityScale { get; set; } = 1f;

        public Vector2 velocity { get; set; }

        public RigidbodyConstraints2D constraints { get; set; }

        public RigidbodyInterpolation2D interpolation { get; set; }

        public Vector2 position
        {
            get { return transform.position; }
        }

        public void MovePosition(Vector2 position)
        {
            m_Target = position;
            if (!s_Moving.Contains(this))
            {
                s_Moving.Add(this);
            }
        }

        /// <summary>
        /// The physics step: bodies moved since the last one go to their targets.
        /// </summary>
        internal static void StepInternal()
        {
            foreach (Rigidbody2D body in s_Moving)
            {
                if (body != null)
                {
                    Vector3 pos = body.transform.position;
                    body.transform.position = new Vector3(body.m_Target.x, body.m_Target.y, pos.z);
                }
            }
            s_Moving.Clear();
        }
    }
}
