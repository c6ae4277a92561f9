/*
 * Player shot. Each update it faces along its velocity and tests every enemy. On a hit, both the
 * bullet and the enemy die with a KilledDeathReason naming the other, which is how Enemy decides
 * to award score.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using vector_survive.Properties;
using Random = VelvaLin.GameFramework.Random;

namespace vector_survive
{
    class PlayerBullet : Bullet
    {
        public PlayerBullet()
        {
            Geometry = new Geometry(Resources.PlayerBullet);
            CollisionRadius = 10;
            LifeTime = Random.Get(15, 25);
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            Direction = Velocity.Direction;

            // The loop does not stop at the first hit, so one bullet overlapping two enemies kills
            // both in the same update.
            foreach(var actor in GameState.Enemies) {
                if(CheckCollision(actor)) {
                    Kill(new KilledDeathReason(actor));
                    actor.Kill(new KilledDeathReason(this));
                }
            }
        }
    }
}
