/*
 * Particle effect component that destroys its own GameObject once the inherited ParticleSystems
 * base raises onParticleSystemsDeadEvent; its other lifecycle overrides only call the base
 * versions.
 */
using System;
using UnityEngine;

namespace BrateLor
{
    namespace VFX
    {
        [Serializable]
        public class // DestroyOnParticlesDead //
            DestroyOnParticlesDead : ParticleSystems // destroy attached effect on all particle FX dead //
        {
            protected override void Awake()
            {
                base.Awake();
            }
            protected override void Start()
            {
                base.Start();
                // The handler is attached after base.Start has run, and it destroys the whole
                // GameObject rather than just this component.
                onParticleSystemsDeadEvent += onParticleSystemsDead;
            }

            void onParticleSystemsDead()
            {
                Destroy(gameObject);
            }
            protected override void Update()
            {
                base.Update();
            }

            protected override void LateUpdate()
            {
                base.LateUpdate();
            }
        }
    }
}
