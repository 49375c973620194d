// Stand-in for the Unity engine: cameras, 2D colliders and point tests. No physics is simulated.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // The first enabled camera tagged MainCamera.
        public static Camera main => EngineLoop.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera");

        // A screen point maps to the same x, y in the world.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// A plain Collider2D never reports a point inside it in this stub, unlike Unity, which
        /// tests the point against the collider's own shape.
        /// </summary>
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        // The box is size times scale, around the position; rotation is not taken into account.
        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 center = transform.position, scale = transform.lossyScale;
            return System.Math.Abs(point.x - center.x) <= size.x * System.Math.Abs(scale.x) / 2
                && System.Math.Abs(point.y - center.y) <= size.y * System.Math.Abs(scale.y) / 2;
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
    }

    public sealed class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public bool autoConfigureDistance { get; set; } = true;
        public float distance { get; set; }
        public float dampingRatio { get; set; }
        public float frequency { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Rigidbody2D rigidbody => collider.GetComponentInParent<Rigidbody2D>();
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // A point test at origin against enabled colliders on active objects, nearest z first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            // Direction and distance are ignored here, unlike Unity, which casts along the
            // direction up to the distance and orders hits by how far along the ray they lie.
            return EngineLoop.components.OfType<Collider2D>()
                .Where(c => c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(origin))
                .OrderBy(c => c.transform.position.z)
                .Select(c => new RaycastHit2D { collider = c, point = origin })
                .ToArray();
        }
    }

    public struct LayerMask
    {
        static List<string> layers;

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // Layer names come from the project's ProjectSettings/TagManager.asset.
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                List<string> read = new List<string>();
                bool inLayers = false;
                foreach (string line in File.ReadLines(Path.Combine(EngineLoop.projectFolder, "ProjectSettings", "TagManager.asset")))
                {
                    if (line.Trim() == "layers:") inLayers = true;
                    else if (inLayers && line.StartsWith("  -")) read.Add(line.Substring(3).Trim());
                    else if (inLayers) break;
                }
                layers = read;
            }
            return layers.IndexOf(layerName);
        }
    }
}
