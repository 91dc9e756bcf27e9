// Stand-in for the Unity engine's UnityEngine.PolygonCollider2D: a 2D physics shape given as a polygon in
// the object's local space. There is no physics simulation; the points are stored (as copies, both ways).
namespace UnityEngine
{
    public sealed class PolygonCollider2D : Behaviour
    {
        private Vector2[] m_Points = new Vector2[0];

        public Vector2[] points
        {
            get { return (Vector2[])m_Points.Clone(); }
            set { m_Points = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }
    }
}
