/*
 * A projectile fired at the player that lives for a random 45 to 60 frames. Each update it turns
 * to face its direction of travel. On touching a living player who is not invincible, it kills
 * both itself and the player.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using Random = VelvaLin.GameFramework.Random;

namespace vector_survive
{
	class EnemyBullet : Bullet
	{
		public EnemyBullet()
		{
			Geometry = new Geometry(Properties.Resources.EnemyBullet);
			CollisionRadius = 5;
			LifeTime = Random.Get(45, 60);
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			Direction = Velocity.Direction;
			// The invincibility check comes first, so a freshly respawned player passes through
			// bullets while blinking.
			if(!GameState.Player.IsInvincible && GameState.Player.IsAlive && CheckCollision(GameState.Player))
			{
				Kill(new KilledDeathReason(GameState.Player));
				GameState.Player.Kill(new KilledDeathReason(this));
			}
		}
	}
}
