/*
 * Stands in for the Unity engine's components that have no behaviour here but their data:
 * renderers with their materials, cameras, colliders and particle systems.
 */
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];

        public Material material
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class ParticleSystem : Component
    {
    }
}
