/*
 * Projectile with a limited lifetime. Once Frames passes LifeTime, the bullet kills itself with a
 * LifetimeDeathReason. Any death, whatever its reason, spawns a small explosion with a random
 * number of fragments at its location, not carried by the bullet's velocity.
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
    abstract class Bullet : Actor
    {
        protected int LifeTime { get; set; }

        protected override void KillImplementation(DeathReason reason)
        {
            base.KillImplementation(reason);
            Explosion.Generate(Location, Random.Get(4, 8), 3);
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            if(LifeTime < Frames) {
                Kill(new LifetimeDeathReason());
            }
        }
    }
}
