// A plain stand-in for the Unity engine's physics, not the engine: bodies fall and move one axis at
// a time, are stopped by boxes, and report contacts. No rotation, friction, bounce or pushing.
namespace UnityEngine;

public enum ForceMode
{
    Force,
    Impulse
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1f;
    public float maxAngularVelocity;

    /// <summary>
    /// Force mode scales by Time.deltaTime, which this stub sets to the 0.02 step times
    /// Time.timeScale, so at timeScale 0.5 a force adds half the velocity per step; Unity scales
    /// Force by the fixed time step, which timeScale leaves alone.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * ((mode == ForceMode.Force ? Time.deltaTime : 1f) / mass);

    public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
}

// Every collider is the box of its object's position and localScale.
public class Collider : Component
{
    public bool isTrigger;

    internal bool Overlaps(Collider other) => Enumerable.Range(0, 3).All(i =>
        Math.Abs(transform.position[i] - other.transform.position[i]) * 2f < transform.localScale[i] + other.transform.localScale[i]);
}

public class Collision
{
    public GameObject gameObject;
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Transform transform;
}

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    // The nearest collider that the ray meets, leaving out any that it starts inside.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        var nearest = float.MaxValue;
        foreach (var collider in Object.FindObjectsOfType<Collider>())
        {
            float near = 0f, far = float.MaxValue;
            for (var i = 0; i < 3; i++)
            {
                var low = (collider.transform.position[i] - collider.transform.localScale[i] / 2f - ray.origin[i]) / ray.direction[i];
                var high = (collider.transform.position[i] + collider.transform.localScale[i] / 2f - ray.origin[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(low, high));
                far = Math.Min(far, Math.Max(low, high));
            }
            if (near > 0f && near <= far && near < nearest)
            {
                nearest = near;
                hitInfo.transform = collider.transform;
            }
        }
        return hitInfo.transform != null;
    }

    internal static void Simulate(float step)
    {
        var colliders = Object.FindObjectsOfType<Collider>();
        var contacts = new HashSet<(Collider, Collider)>();
        foreach (var body in Object.FindObjectsOfType<Rigidbody>())
        {
            var own = body.GetComponent<Collider>();
            body.velocity.y -= 9.81f * step;
            for (var axis = 0; axis < 3; axis++)
            {
                var before = body.transform.position;
                body.transform.position[axis] += body.velocity[axis] * step;
                var wall = colliders.FirstOrDefault(c => own != null && c != own && !c.isTrigger && own.Overlaps(c));
                if (wall != null)
                {
                    body.transform.position = before;
                    body.velocity[axis] = 0f;
                    contacts.Add((own, wall));
                }
            }
            contacts.UnionWith(colliders.Where(c => own != null && c.isTrigger && own.Overlaps(c)).Select(c => (own, c)));
        }
        foreach (var (own, other) in contacts.Except(touching))
        {
            if (other.isTrigger)
            {
                PlayerLoop.Send(own.gameObject, "OnTriggerEnter", other);
                PlayerLoop.Send(other.gameObject, "OnTriggerEnter", own);
            }
            else
            {
                PlayerLoop.Send(own.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                PlayerLoop.Send(other.gameObject, "OnCollisionEnter", new Collision { gameObject = own.gameObject });
            }
        }
        touching = contacts;
    }
}
