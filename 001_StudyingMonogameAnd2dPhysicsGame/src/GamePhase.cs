/*
 * The main play phase. Each update may spawn an enemy and then updates effects, the player,
 * enemies and both bullet lists in that order. Dead objects are dropped from the GameState lists
 * only after every update pass, and the phase then switches to pause or game over. Rendering
 * gathers world geometry into Global.WorldGeometry and tiles it into a 3×3 block so the world
 * wraps. That block is drawn around the player, and Global.FixedGeometry (HUD and countdown) is
 * drawn unrotated on top. A countdown of COUNT_LENGTH × COUNT_INTERVAL frames (4 × 60 = 240) runs
 * before any enemy can spawn.
 */
using System;
using System.Linq;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Input;
using Random = VelvaLin.GameFramework.Random;
using Mouse = VelvaLin.GameFramework.SdlDotNet.Mouse;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;

namespace vector_survive
{
	class GamePhase : BasePhase
	{
		private const double ENEMY_APPEAR_RATE = 0.01;
		private const int ENEMY_APPEAR_LIMIT = 10;
		private const float ENEMY_APPEAR_RADIUS = 500;
		private const int COUNT_LENGTH = 4;
		private const int COUNT_INTERVAL = 60;
		private const float COUNT_SIZE = 32;
		private const float COUNT_GAP = 0.5f;
		private const string COUNT_FINAL_STRING = "start";
		/// <summary>
		/// Index 0 holds "3", 1 holds "2", 2 holds "1" and 3 holds "start", matching the order in
		/// which RenderImplementation shows them.
		/// </summary>
		private static readonly Geometry[] countGeometries;

		private delegate Enemy EnemyConstructor();

		private ProbabilisticList<EnemyConstructor> constructors;
		private Geometry grid = new Geometry();

		static GamePhase()
		{
			countGeometries = new Geometry[COUNT_LENGTH];
			for(int i = 0; i < COUNT_LENGTH; i++)
			{
				if(i == COUNT_LENGTH - 1)
				{
					countGeometries[i] = Font.GetStringGeometry(COUNT_FINAL_STRING, System.Drawing.Color.White, COUNT_SIZE, COUNT_GAP);
				}
				else
				{
					// For example, with i = 0 this gives 4 - 0 - 1 = 3.
					int count = COUNT_LENGTH - i - 1;
					countGeometries[i] = Font.GetStringGeometry(count.ToString(), System.Drawing.Color.White, COUNT_SIZE, COUNT_GAP);
				}
			}
		}

		public GamePhase()
		{
			Mouse.Visible = false;
			
			// Vertices go in pairs, one at each end of a grid line, so the later loop can join i
			// to i + 1. The line at WORLD_SIZE itself is left out; the x = 0 line of the
			// neighbouring tiled copy lands there.
			for(float x = 0; x < Global.WORLD_SIZE; x += 204.8f)
			{
				grid.Vertices.Add(new Point2D(x, 0));
				grid.Vertices.Add(new Point2D(x, Global.WORLD_SIZE));
			}
			for(float y = 0; y < Global.WORLD_SIZE; y += 204.8f)
			{
				grid.Vertices.Add(new Point2D(0, y));
				grid.Vertices.Add(new Point2D(Global.WORLD_SIZE, y));
			}
			for(int i = 0; i < grid.Vertices.Count; i += 2)
			{
				grid.Segments.Add(new Segment(i, i + 1, System.Drawing.Color.MidnightBlue));
			}

			GameState.Reset();

			this.constructors = new ProbabilisticList<EnemyConstructor>();
			// The factories are weighted 3 to 1 between linear and chasing enemies.
			this.constructors[() => new EnemyLinear()] = 3;
			this.constructors[() => new EnemyChase()] = 1;

			Global.BgmSwitch(1);
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			// Spawning needs a 1% roll, fewer than 10 enemies and Frames past the 240-frame
			// countdown.
			if(Random.GetDouble() < ENEMY_APPEAR_RATE && GameState.Enemies.Count < ENEMY_APPEAR_LIMIT && COUNT_LENGTH * COUNT_INTERVAL < Frames)
			{
				Enemy enemy = constructors.GetRandomItem()();
				// The enemy appears on a circle of radius 500 around the player, in a random
				// direction.
				enemy.Location = GameState.Player.Location + (Point2D)Vector2D.FromDirection(Random.Get(), ENEMY_APPEAR_RADIUS);
				// Heading is random, and the speed comes from Random.Get(5, ENEMY_APPEAR_LIMIT).
				enemy.Velocity = Vector2D.FromDirection(Random.Get(), Random.Get(5, ENEMY_APPEAR_LIMIT));
				GameState.Enemies.Add(enemy);
			}

			foreach(Effect effect in GameState.Effects) effect.Update(args);
			GameState.Player.Update(args);
			foreach(Enemy enemy in GameState.Enemies) enemy.Update(args);
			foreach(PlayerBullet bullet in GameState.PlayerBullets) bullet.Update(args);
			foreach(EnemyBullet bullet in GameState.EnemyBullets) bullet.Update(args);

			// Removing inside the foreach passes above would throw, so dead objects are swept
			// here. RemoveAt(i--) steps back so the element that shifted into slot i is still
			// checked.
			for(int i = 0; i < GameState.Effects.Count; i++)
			{
				if(!GameState.Effects[i].IsAlive) GameState.Effects.RemoveAt(i--);
			}
			for(int i = 0; i < GameState.Enemies.Count; i++)
			{
				if(!GameState.Enemies[i].IsAlive) GameState.Enemies.RemoveAt(i--);
			}
			for(int i = 0; i < GameState.PlayerBullets.Count; i++)
			{
				if(!GameState.PlayerBullets[i].IsAlive) GameState.PlayerBullets.RemoveAt(i--);
			}
			for(int i = 0; i < GameState.EnemyBullets.Count; i++)
			{
				if(!GameState.EnemyBullets[i].IsAlive) GameState.EnemyBullets.RemoveAt(i--);
			}

			GameState.ScoreIndicator.Update(args);

			GameState.TimeIndicator.Update(args);
			
			// Escape or losing window focus pauses, handing this phase to PausePhase.
			if(Keyboard.GetKeyState(Key.Escape) == KeyPhase.Pressed || !Game.HasFocus)
			{
				Game.Phase = new PausePhase(this);
			}

			// This check runs after the pause check, so when both hold, OverPhase is the phase
			// that stays set.
			if(GameState.TimeIndicator.RemainingTime <= 0)
			{
				Game.Phase = new OverPhase(GameState.ScoreIndicator.Score);
			}
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);
			Global.WorldGeometry.Add(grid);
			foreach(Effect effect in GameState.Effects) effect.Render(args);
			GameState.Player.Render(args);
			foreach(Enemy enemy in GameState.Enemies) enemy.Render(args);
			foreach(PlayerBullet bullet in GameState.PlayerBullets) bullet.Render(args);
			foreach(EnemyBullet bullet in GameState.EnemyBullets) bullet.Render(args);

			GameState.ScoreIndicator.Render(args);
			GameState.TimeIndicator.Render(args);

			if(Frames < (COUNT_LENGTH * COUNT_INTERVAL))
			{
				// Each digit shows for 60 frames. For example, Frames = 130 gives 130 / 60 = 2,
				// which is "1".
				Global.FixedGeometry.Add(countGeometries[Frames / COUNT_INTERVAL % COUNT_LENGTH],
					Game.Resolution.Width / 2, Game.Resolution.Height / 2);
			}

			// The world is copied left and right, and then that three-wide strip is copied up and
			// down. The result is nine tiles, so objects near an edge also appear across it.
			Geometry world = Global.WorldGeometry.Clone();
			world.Add(world.GetTransformedGeometry(new Transform2D()
				.Translate(Global.WORLD_SIZE, 0)
				));
			world.Add(world.GetTransformedGeometry(new Transform2D()
				.Translate(-Global.WORLD_SIZE, 0)
				));
			Geometry world2 = world.Clone();
			world.Add(world2.GetTransformedGeometry(new Transform2D()
				.Translate(0, Global.WORLD_SIZE)
				));
			world.Add(world2.GetTransformedGeometry(new Transform2D()
				.Translate(0, -Global.WORLD_SIZE)
				));
			// The world is moved so the player sits at the origin and rotated against the player's
			// direction plus a quarter turn, so the view turns with the ship. It is then placed at
			// horizontal centre, two thirds down the screen.
			world.GetTransformedGeometry(new Transform2D()
				.Translate(-GameState.Player.Location.X, -GameState.Player.Location.Y)
				.Rotate(-GameState.Player.Direction)
				.RotateDeg(-90)
				.Translate(Game.Resolution.Width / 2, Game.Resolution.Height * 2 / 3)
				)
				.Render(args.Screen);
			Global.FixedGeometry.Render(args.Screen);
		}
	}
}
