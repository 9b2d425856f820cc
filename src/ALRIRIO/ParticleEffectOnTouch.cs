using UnityEngine;

namespace ALRIRIO
{
    [RequireComponent(typeof(TouchListener))]
    public class ParticleEffectOnTouch : MonoBehaviour
    {
        public ParticleSystem particleSystem;
        public int particleCount = 5; // number of particles that will be emitted by one single touch.
        public int maxParticleCount = 20;

        /// <summary>
        /// Clearing first means each touch leaves only its own particleCount particles, not an
        /// accumulating cloud.
        /// </summary>
        public void ALRIRIOEventOnTouch()
        {
            particleSystem.Clear ();
            particleSystem.Emit (particleCount);
        }
    }
}
