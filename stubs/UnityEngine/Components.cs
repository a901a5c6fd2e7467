// Stand-in for the Unity engine's built-in components: no rendering, no sound device, and the plain
// physics that Engine.Frame runs.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        internal Vector3 force;
        internal Vector3 spin;

        public void AddForce(Vector3 force) => this.force = this.force + force;

        // Sets a spin in radians per second about the body's own axes, whatever its mass.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) => spin = spin + torque;
    }

    public class FixedJoint : Component
    {
    }

    // A sphere of radius half the object's x scale.
    public class Collider : Component
    {
    }

    public class AudioSource : Component
    {
        public void Play() => System.Console.WriteLine(gameObject.name + ": sound played");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }
}
