/*
 * Keeps the state of a running game in static members: the player, lists of enemies, bullets and
 * effects, and the score and time indicators. The static constructor creates the lists once and
 * calls Reset. Reset builds a fresh player and fresh indicators but only clears the lists, so
 * references to the same list objects held elsewhere stay valid.
 */
using System.Collections.Generic;

using SdlDotNet.Graphics;

using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace vector_survive
{
	/// <summary>
	/// ゲームの状態を提供します。
	/// </summary>
	static class GameState
	{
		/// <summary>
		/// Three radar ranges, each half of the one before.
		/// </summary>
		public static readonly float[] RadarRanges = new float[] { 1024, 512, 256 };

		static GameState()
		{
			Enemies = new List<Enemy>();
			PlayerBullets = new List<PlayerBullet>();
			EnemyBullets = new List<EnemyBullet>();
			Effects = new List<Effect>();
			// Reset reads Game.Resolution, so the resolution must be available when this class is
			// first used.
			Reset();
		}

		/// <summary>
		/// プレイヤーを取得または格納します。
		/// </summary>
		public static Player Player
		{
			get;
			set;
		}

		/// <summary>
		/// 敵の一覧を取得します。
		/// </summary>
		public static List<Enemy> Enemies
		{
			get;
			private set;
		}

		/// <summary>
		/// プレイヤーの弾の一覧を取得します。
		/// </summary>
		public static List<PlayerBullet> PlayerBullets
		{
			get;
			private set;
		}

		/// <summary>
		/// 敵の弾の一覧を取得します。
		/// </summary>
		public static List<EnemyBullet> EnemyBullets
		{
			get;
			private set;
		}

		/// <summary>
		/// エフェクトの一覧を取得します。
		/// </summary>
		public static List<Effect> Effects
		{
			get;
			private set;
		}

		/// <summary>
		/// スコア一覧を取得します。
		/// </summary>
		public static ScoreIndicator ScoreIndicator
		{
			get;
			private set;
		}

		/// <summary>
		/// 制限時間表示を取得します。
		/// </summary>
		public static TimeIndicator TimeIndicator
		{
			get;
			private set;
		}

		/// <summary>
		/// 現在の状態をリセットします。
		/// </summary>
		public static void Reset()
		{
			Player = new Player();
			// 1024 is half of Global.WORLD_SIZE, so each new player starts at the center of the
			// world.
			Player.Location = new Point2D(1024, 1024);

			Enemies.Clear();
			PlayerBullets.Clear();
			EnemyBullets.Clear();
			Effects.Clear();

			ScoreIndicator = new ScoreIndicator();
			// Score sits horizontally centered, 16 pixels from the top of the screen.
			ScoreIndicator.Location = new Point2D(Game.Resolution.Width / 2, 16);

			TimeIndicator = new TimeIndicator();
			TimeIndicator.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height - 16);
			// The timer runs from the moment of reset; PausePhase stops and restarts it.
			TimeIndicator.Start();
		}
	}
}
