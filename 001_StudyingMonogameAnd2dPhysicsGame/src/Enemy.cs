/*
 * Shared enemy behaviour: the enemy faces along its velocity after each move, and it fires bursts
 * at random moments. While canFire is set, each update has a 1% chance to schedule a burst of
 * MIN_BURST_COUNT to MAX_BURST_COUNT shots through Game.ReserveProcess, plus a last scheduled step
 * that allows firing again. When the killer in a KilledDeathReason is a PlayerBullet, the enemy's
 * Score is added to the score indicator, a ScoreEffect appears where it died and the explosion
 * sound plays.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Windows.Forms;
using vector_survive.Properties;
using Random = VelvaLin.GameFramework.Random;
using Sound = VelvaLin.GameFramework.SdlDotNet.Sound;

namespace vector_survive
{
    abstract class Enemy : Aircraft
    {
        const int FIRE_INTERVAL = 15;
        const int MIN_BURST_COUNT = 1;
        const int MAX_BURST_COUNT = 5;
        static readonly Sound explodeSound;
        protected int Score { get; set; }
        bool canFire;

        static Enemy()
        {
            explodeSound = new Sound(Resources.EnemyExplode);
            explodeSound.Volume = 32;
        }

        public Enemy()
        {
            canFire = true;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            Direction = Velocity.Direction;

            if(canFire && Random.GetDouble() < 0.01) {
                // Clearing canFire first keeps a second burst from starting while this one's shots
                // are still pending.
                canFire = false;
                var burstCount = Random.Get(MIN_BURST_COUNT, MAX_BURST_COUNT + 1);
                for(int i = 0;i < burstCount;i++) {
                    Game.ReserveProcess((uint)(FIRE_INTERVAL * i), new MethodInvoker(() =>
                    {
                        // This check runs when the delayed shot fires, so an enemy killed
                        // mid-burst stops shooting. Location and Direction are also read at that
                        // moment, not when the burst was planned.
                        if(IsAlive) {
                            var bullet = new EnemyBullet();
                            bullet.Location = Location;
                            // The bullet moves at speed 5 along the facing, plus the enemy's own
                            // velocity.
                            bullet.Velocity = Vector2D.FromDirection(Direction, 5) + Velocity;
                            GameState.EnemyBullets.Add(bullet);
                        }
                    }));
                }
                Game.ReserveProcess((uint)(FIRE_INTERVAL * burstCount), new MethodInvoker(() => { canFire = true; }));
            }
        }

        protected override void KillImplementation(DeathReason reason)
        {
            base.KillImplementation(reason);

            if(reason is KilledDeathReason) {
                if((reason as KilledDeathReason).Killer is PlayerBullet) {
                    GameState.ScoreIndicator.Score += Score;
                    var scoreEffect = new ScoreEffect(Score);
                    scoreEffect.Location = Location;
                    GameState.Effects.Add(scoreEffect);
                    explodeSound.Play();
                }
            }
        }
    }
}
