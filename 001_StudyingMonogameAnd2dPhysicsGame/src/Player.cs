/*
 * The player's ship. Each update reads mouse and keyboard input to steer, thrust (spawning smoke)
 * and fire PlayerBullets into GameState. It blinks and ignores enemy bullets while invincible.
 * Being killed by an EnemyBullet costs 1000 points and schedules a replacement Player at the same
 * spot and heading.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Input;
using Random = VelvaLin.GameFramework.Random;
using Mouse = VelvaLin.GameFramework.SdlDotNet.Mouse;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;

namespace vector_survive
{
	class Player : Aircraft
	{
		const int FIRE_INTERVAL = 5;
		const float BULLET_SPEED = 15.0f;
		const float COLLISION_RADIUS = 5;
		const float KEYBOARD_SENSITIVITY = 0.005f;
		const float MOUSE_SENSITIVITY = 0.005f;
		const float ACCELERATION = 0.2f;
		const float DIRECTION_FRICTION = 0.0033333332f;
		const float MAX_VELOCITY = 25.0f;
		const float MAX_DIRECTION_VELOCITY = (float)(Math.PI / 30);
		const int INVINCIBLE_FRAMES = 180;

		static Sound shotSound;
		static Sound explodeSound;

		static Player()
		{
			shotSound = new Sound(Properties.Resources.PlayerShot);
			shotSound.Volume = 48;
			explodeSound = new Sound(Properties.Resources.PlayerExplode);
			explodeSound.Volume = 48;
		}

		private int lastFiredFrame;
		public Player()
		{
			Geometry = new Geometry(Properties.Resources.PlayerAircraft);
			CollisionRadius = COLLISION_RADIUS;
			lastFiredFrame = 0;
		}

		/// <summary>
		/// True while Frames is under INVINCIBLE_FRAMES (180). EnemyBullet skips collision during
		/// this time.
		/// </summary>
		public bool IsInvincible
		{
			get { return Frames < INVINCIBLE_FRAMES; }
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);
			if(!IsAlive) return;

			// Horizontal mouse movement turns the ship directly. The cursor is then recentred, so
			// the next delta is measured from the centre again.
			Direction += Mouse.DeltaLocation.X * MOUSE_SENSITIVITY;
			Mouse.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 2);

			if(0 < Keyboard.GetKeyState(Key.LeftArrow)) DirectionVelocity -= KEYBOARD_SENSITIVITY;
			if(0 < Keyboard.GetKeyState(Key.RightArrow)) DirectionVelocity += KEYBOARD_SENSITIVITY;

			// Friction pulls turn speed toward zero and snaps it to 0 inside the friction band.
			// For example, holding Right gives 0.005 - 0.00333 ≈ +0.00167 per frame, so turn speed
			// reaches the π/30 ≈ 0.105 cap after about 63 frames.
			if(DirectionVelocity < -DIRECTION_FRICTION) DirectionVelocity += DIRECTION_FRICTION;
			else if(DIRECTION_FRICTION < DirectionVelocity) DirectionVelocity -= DIRECTION_FRICTION;
			else DirectionVelocity = 0;

			if(MAX_DIRECTION_VELOCITY < DirectionVelocity) DirectionVelocity = MAX_DIRECTION_VELOCITY;
			else if(DirectionVelocity < -MAX_DIRECTION_VELOCITY) DirectionVelocity = -MAX_DIRECTION_VELOCITY;

			if(0 < Keyboard.GetKeyState(Key.UpArrow) || 0 < Mouse.GetButtonState(MouseButton.PrimaryButton))
			{
				Vector2D acceleration = Vector2D.FromDirection(Direction, ACCELERATION);
				Velocity += acceleration;

				Smoke smoke = new Smoke();
				smoke.Location = Location - (Point2D)Vector2D.FromDirection(Direction, 10.0f);

				// The thrust vector is flipped and scaled by 10 to 30, giving 2 to 6 units
				// backwards. It is then jittered by up to ±0.5 radians and added to the ship's
				// velocity, so smoke trails behind the moving ship.
				acceleration *= -(float)(10.0 + Random.GetDouble() * 20.0);
				acceleration.Direction += (float)(Random.GetDouble() - 0.5);
				smoke.Velocity = acceleration + Velocity;
				GameState.Effects.Add(smoke);
			}
			// The speed is capped at 25 while the heading of travel is kept.
			if(MAX_VELOCITY < Velocity.Length)
			{
				Velocity = Vector2D.FromDirection(Velocity.Direction, MAX_VELOCITY);
			}

			// Firing tests for a state above 1, where thrust tests for a state above 0.
			if(1 < Keyboard.GetKeyState(Key.Space) || 1 < Mouse.GetButtonState(MouseButton.SecondaryButton))
			{
				// A shot needs more than 5 frames since the last one, so at most one shot is fired
				// every 6 frames.
				if(FIRE_INTERVAL < Frames - lastFiredFrame)
				{
					shotSound.Play();
					lastFiredFrame = Frames;
					PlayerBullet bullet = new PlayerBullet();
					bullet.Location = Location;
					bullet.Velocity = Vector2D.FromDirection(Direction, BULLET_SPEED) + Velocity;
					bullet.Direction = Direction;
					GameState.PlayerBullets.Add(bullet);
					// Each shot costs one point; ScoreIndicator clamps the score at 0.
					GameState.ScoreIndicator.Score -= 1;
				}
			}
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			if(!IsAlive) return;
			// During invincibility the ship is hidden for 3 frames and then shown for 3 frames.
			if(IsInvincible && Frames / 3 % 2 == 0) return;
			base.RenderImplementation(args);
		}

		protected override void KillImplementation(DeathReason reason)
		{
			base.KillImplementation(reason);
			// Only deaths caused by an EnemyBullet trigger the penalty and the respawn.
			if(reason is KilledDeathReason && (reason as KilledDeathReason).Killer is EnemyBullet)
			{
				Velocity = new Vector2D();
				DirectionVelocity = 0;
				GameState.ScoreIndicator.Score -= 1000;
				ScoreEffect scoreEffect = new ScoreEffect(-1000);
				scoreEffect.Location = Location;
				GameState.Effects.Add(scoreEffect);
				// The replacement Player copies this dead instance's Location and Direction when
				// the reserved process runs.
				Game.ReserveProcess(120, () =>
				{
					GameState.Player = new Player();
					GameState.Player.Location = Location;
					GameState.Player.Direction = Direction;
				});

				explodeSound.Play();
			}
		}
	}
}
