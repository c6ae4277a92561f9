/*
 * On a death whose reason is a KilledDeathReason, adds an explosion with a random number of
 * fragments that drift with the aircraft's own velocity. Other death reasons leave no explosion.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using Random = VelvaLin.GameFramework.Random;

namespace vector_survive
{
    abstract class Aircraft : Actor
    {
        protected override void KillImplementation(DeathReason reason)
        {
            base.KillImplementation(reason);

            if(reason is KilledDeathReason) {
                Explosion.Generate(Location, Velocity, Random.Get(16, 32), 7);
            }
        }
    }
}
