// Stand-in for Particle Playground's PlaygroundParticlesC (plain, no rendering): counts the particles emitted.
using UnityEngine;

namespace ParticlePlayground
{
    public class PlaygroundParticlesC : MonoBehaviour
    {
        public int emitted;

        public void Emit(int count, Vector3 position, Vector3 randomVelocityMin, Vector3 randomVelocityMax, Color color)
        {
            emitted += count;
        }
    }
}
