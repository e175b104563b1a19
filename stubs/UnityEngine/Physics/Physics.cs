// Stand-in for UnityEngine.Physics (Unity's engine is not available here). Placeholder until the physics stand-in.
namespace UnityEngine
{
    public static class Physics
    {
        internal static void UpdateTriggers()
        {
        }
    }

    public class MeshFilter : Component { }
    public class MeshRenderer : Component { }
    public class Collider : Component { }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
}
