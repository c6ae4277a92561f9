/*
 * Enemy that steers its velocity toward the player by at most TURN_SPEED radians per update. Its
 * speed is not changed; only the direction of its velocity turns.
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
    class EnemyChase : Enemy
    {
        const float TURN_SPEED = 0.050f;
        readonly int turnDirection;

        public EnemyChase()
        {
            Geometry = new Geometry(Resources.EnemyAircraftChase);
            CollisionRadius = 20;
            // Each instance fixes a turn side of -1 or 1 at creation. That side is used whenever
            // the player is more than a quarter turn off its heading.
            turnDirection = Random.Get(2) == 0 ? -1 : 1;
            Score = 500;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            // 同じ座標でのプレイヤーを検索します。
            var minDeltaPlayer = Vector2D.FromPoint(Global.WORLD_SIZE, Global.WORLD_SIZE);
            // The search starts from a vector of length WORLD_SIZE·√2 and keeps the nearest of the
            // nine wrapped copies of the player. This lets the chaser head across a world edge
            // when that way is shorter.
            foreach(var offset in axisOffsets) {
                var deltaPlayer = (Vector2D)(GameState.Player.Location - Location + offset);
                if(deltaPlayer.Length < minDeltaPlayer.Length) {
                    minDeltaPlayer = deltaPlayer;
                }
            }

            var delta = minDeltaPlayer.Direction - Velocity.Direction;
            // Wraps the angle difference into -π..π; for example, a difference of 3π/2 becomes
            // -π/2, a quarter turn the other way.
            if(Math.PI < delta) { delta -= (float)(Math.PI * 2); }
            else if(delta < -Math.PI) { delta += (float)(Math.PI * 2); }
            // Turning by |delta| when it is below TURN_SPEED keeps the enemy from overshooting a
            // target that is within one step.
            var turnSpeed = Math.Abs(delta) < TURN_SPEED ? Math.Abs(delta) : TURN_SPEED;
            var velocity = Velocity;
            // Within 90 degrees of the heading the enemy turns toward the player. Otherwise it
            // keeps turning toward its own fixed side, so it always circles the same way around.
            if(Math.Abs(delta) < Math.PI / 2) {
                velocity.Direction += Math.Sign(delta) * turnSpeed;
            } else {
                velocity.Direction += turnDirection * turnSpeed;
            }
            Velocity = velocity;
        }
    }
}
