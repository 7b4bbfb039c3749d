// Stand-in for Unity's Renderer, Material, LineRenderer, ParticleSystem and StaticBatchingUtility (no rendering).
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }

    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
    }


    public class ParticleSystem : Component
    {
        bool emissionEnabled = true;
        public EmissionModule emission => new EmissionModule(this);
        public void Stop() { }

        // A handle onto the particle system, like Unity's: setting enabled on a cached copy changes the system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
