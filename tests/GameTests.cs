/*
 * Runs the real game phases on the static Game as Program.cs does, sending keys, mouse input and
 * focus changes as SDL events at chosen frames and reading GameState, Global.Ranking and the
 * current phase afterwards. At reserves an action for a frame; RunTo reserves Quit and blocks in
 * Run until then. Because reservations count from when they are made, each test sets them all up
 * before a single Run. Every test starts with the default ten-entry ranking and a 240 fps target,
 * which Dispose sets back to 60.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using SdlDotNet.Input;
using Tao.Sdl;
using vector_survive;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using Xunit;

namespace VectorSurvive.Tests
{
	/// <summary>
	/// Program.cs と同じく静的な Game の上でフェイズを動かし、キーを SDL イベントとして送ります。
	/// </summary>
	public class GameTests : IDisposable
	{
		public GameTests()
		{
			Harness.Setup();
			Game.Resolution = new Size(800, 600);
			// A high target rate makes runs of a few hundred frames finish quickly.
			Game.TargetFps = 240;
			// Program.cs が save.bin の無い時に作る既定のランキング
			Global.Ranking = new Ranking();
			for (int i = 1; i <= 10; i++)
			{
				// Place i gets (11-i)*1000, so place 1 holds 10000 and place 10 holds 1000.
				Global.Ranking[i] = new RankingRecord("taltara", (11 - i) * 1000);
			}
		}

		public void Dispose()
		{
			Game.TargetFps = 60;
		}

		static void At(uint frame, Action action)
		{
			Game.ReserveProcess(frame, () => action());
		}

		static void RunTo(uint frame)
		{
			// Counts from this call, so it fits only after all other reservations of the test have
			// been made.
			Game.ReserveProcess(frame, Game.Quit);
			Game.Run();
		}

		static void Focus(bool gained)
		{
			Sdl.SDL_Event e = new Sdl.SDL_Event();
			e.type = e.active.type = Sdl.SDL_ACTIVEEVENT;
			e.active.gain = (byte)(gained ? 1 : 0);
			// 2 is SDL_APPINPUTFOCUS, the keyboard focus, and gain 0 means it was lost.
			e.active.state = 2;
			Sdl.SDL_PushEvent(out e);
		}

		[Fact]
		public void TitleMenuOpensEachPhaseAndQuits()
		{
			Type ranking = null, game = null;
			TitlePhase last = null;
			bool returned = false;
			Game.Phase = new TitlePhase();
			// Down then Space opens RankingPhase and Space alone opens GamePhase, so ranking sits
			// one below the first menu item.
			Harness.Press(Key.DownArrow, 2);
			Harness.Press(Key.Space, 6);
			At(9, () => { ranking = Game.Phase.GetType(); Game.Phase = new TitlePhase(); });
			Harness.Press(Key.Space, 12);
			At(15, () => { game = Game.Phase.GetType(); Game.Phase = last = new TitlePhase(); });
			Harness.Press(Key.UpArrow, 18);
			Harness.Press(Key.Space, 22);
			// Only a fallback if the menu never ends the run; if Run has already returned, this
			// reservation is still pending and the flag makes it harmless when it fires during a
			// later run.
			At(100, () => { if (!returned) Game.Quit(); });
			Game.Run();
			returned = true;

			Assert.Equal(typeof(RankingPhase), ranking);
			Assert.Equal(typeof(GamePhase), game);
			Assert.Same(last, Game.Phase);
			// Counts only the updates of the last TitlePhase, from frame 15 until Space ends the
			// run.
			Assert.Equal(8, last.Frames);
		}

		[Fact]
		public void EnemiesAppearOnlyAfterTheCount()
		{
			int duringCount = -1;
			Game.Phase = new GamePhase();
			// At frame 240 the count before enemies arrive is still going; by 1200 between one and
			// ten enemies are expected.
			At(240, () => duringCount = GameState.Enemies.Count);
			RunTo(1200);

			Assert.Equal(0, duringCount);
			Assert.NotEmpty(GameState.Enemies);
			Assert.InRange(GameState.Enemies.Count, 1, 10);
		}

		[Fact]
		public void AShotCostsAPointAndKillingAnEnemyScoresWithEffects()
		{
			EnemyLinear enemy = new EnemyLinear();
			Game.Phase = new GamePhase();
			At(10, () =>
			{
				GameState.Player.Direction = 0;
				GameState.ScoreIndicator.Score = 10;
				// 60 pixels straight ahead, since direction 0 points along +X.
				enemy.Location = GameState.Player.Location + new Point2D(60, 0);
				GameState.Enemies.Add(enemy);
			});
			// Space is held for three frames, yet the expected score shows one shot: 10, minus 1
			// for the shot, plus 250 for the kill.
			Game.ReserveProcess(10, () => Harness.Push(Key.Space, true));
			Game.ReserveProcess(13, () => Harness.Push(Key.Space, false));
			RunTo(30);

			Assert.False(enemy.IsAlive);
			Assert.DoesNotContain(enemy, GameState.Enemies);
			Assert.Equal(10 - 1 + 250, GameState.ScoreIndicator.Score);
			Assert.Contains(GameState.Effects, e => e is ScoreEffect);
			Assert.Contains(GameState.Effects, e => e is Explosion);
		}

		[Fact]
		public void ControlsTurnThrustAndFireByKeysAndMouse()
		{
			Game.Phase = new GamePhase();
			float direction = 0;
			At(10, () => { GameState.Player.Direction = 0; GameState.ScoreIndicator.Score = 100; });
			Game.ReserveProcess(10, () => Harness.Push(Key.RightArrow, true));
			Game.ReserveProcess(20, () => { Harness.Push(Key.RightArrow, false); direction = GameState.Player.Direction; });
			Game.ReserveProcess(25, () => Harness.Push(Key.UpArrow, true));
			Game.ReserveProcess(30, () => Harness.Push(Key.UpArrow, false));
			float beforeMouse = 0, afterMouse = 0;
			// The window is 800x600 and the mouse is moved 100 pixels left of the center
			// (400,300); the turn expected is about -0.5 radians.
			At(35, () => { beforeMouse = GameState.Player.Direction; Sdl.SDL_WarpMouse(400 - 100, 300); });
			At(36, () => afterMouse = GameState.Player.Direction);
			At(40, () => Harness.Push(MouseButton.SecondaryButton, true));
			At(50, () => Harness.Push(MouseButton.SecondaryButton, false));
			RunTo(52);

			Assert.True(direction > 0);
			Assert.InRange(afterMouse - beforeMouse, -0.6f, -0.4f);
			Assert.True(GameState.Player.Velocity.Length > 0);
			Assert.Contains(GameState.Effects, e => e is Smoke);
			// Holding the secondary button from frame 40 to 50 is expected to cost two points, two
			// shots at one point each.
			Assert.Equal(100 - 2, GameState.ScoreIndicator.Score);
		}

		[Fact]
		public void AnEnemyBulletCostsAThousandAfterInvincibilityAndThePlayerComesBack()
		{
			Game.Phase = new GamePhase();
			Player first = null;
			bool aliveWhileInvincible = false;
			int scoreAfterHit = -1;
			Action shoot = () => GameState.EnemyBullets.Add(new EnemyBullet { Location = GameState.Player.Location });
			// The first hit lands right after the game starts, while the player is still
			// invincible, so the player survives it.
			At(10, () => { GameState.ScoreIndicator.Score = 3000; shoot(); });
			At(12, () => aliveWhileInvincible = GameState.Player.IsAlive);
			// By frame 190 invincibility has ended; the player is moved to (100,200) so the
			// respawn point can be checked.
			At(190, () => { first = GameState.Player; first.Location = new Point2D(100, 200); shoot(); });
			At(192, () => scoreAfterHit = GameState.ScoreIndicator.Score);
			// Gives 121 frames after the hit for the new player to appear.
			RunTo(192 + 121);

			Assert.True(aliveWhileInvincible);
			Assert.False(first.IsAlive);
			Assert.Equal(2000, scoreAfterHit);
			Assert.NotSame(first, GameState.Player);
			Assert.True(GameState.Player.IsAlive);
			// The new player appears where the old one died.
			Assert.Equal(new[] { 100f, 200 }, new[] { GameState.Player.Location.X, GameState.Player.Location.Y });
		}

		[Fact]
		public void ActorsWrapAroundTheWorldAndTheScoreNeverGoesBelowZero()
		{
			EnemyLinear enemy = new EnemyLinear { Location = new Point2D(2047, 5), Velocity = Vector2D.FromPoint(3, -10) };
			// Update is called directly, with no running game: (2047,5) plus (3,-10) is (2050,-5),
			// which wraps by 2048 to (2,2043).
			enemy.Update(new SdlDotNetUpdateArgs());
			Assert.Equal(new[] { 2f, 2043 }, new[] { enemy.Location.X, enemy.Location.Y });

			ScoreIndicator score = new ScoreIndicator();
			score.Score = 5;
			// The score is clamped at zero instead of going negative.
			score.Score -= 1000;
			Assert.Equal(0, score.Score);
		}

		[Fact]
		public void AChasingEnemyTurnsTheShortWayAcrossTheHalfTurn()
		{
			EnemyChase enemy = new EnemyChase();
			GameState.Player.Location = new Point2D(1024, 1024);
			// 進む向きとプレイヤーの向きが ±π をはさむ時も近い側へ曲がる
			foreach (float side in new[] { 1f, -1f })
			{
				enemy.Location = GameState.Player.Location + new Point2D(100, 10 * side);
				// For side 1 the enemy heads at about pi-0.04 while the player lies at about
				// -pi+0.1, so the short turn raises the angle across pi; Math.Sin makes the check
				// work even when the new angle wraps to near -pi.
				enemy.Velocity = Vector2D.FromPoint(-5, 0.2f * side);
				float before = enemy.Velocity.Direction;
				enemy.Update(new SdlDotNetUpdateArgs());
				Assert.True(Math.Sin(enemy.Velocity.Direction - before) * side > 0);
			}
		}

		[Fact]
		public void PauseStopsTheTimeAndResumesTheSameGameOrGoesToTheTitle()
		{
			GamePhase game = new GamePhase();
			Game.Phase = game;
			Type paused = null, pausedByFocus = null, title = null;
			int stopped1 = 0, stopped2 = 0, running = 0;
			bool resumed = false;
			Harness.Press(Key.Escape, 10);
			At(15, () => { paused = Game.Phase.GetType(); stopped1 = GameState.TimeIndicator.RemainingTime; });
			// Thirty frames apart inside the pause, the remaining time must not have changed.
			At(45, () => stopped2 = GameState.TimeIndicator.RemainingTime);
			Harness.Press(Key.Escape, 50);
			// Escape must bring back the same GamePhase instance, not a new game.
			At(55, () => resumed = Game.Phase == game);
			At(59, () => Focus(false));
			At(62, () => Focus(true));
			At(65, () => { pausedByFocus = Game.Phase.GetType(); running = GameState.TimeIndicator.RemainingTime; });
			Harness.Press(Key.DownArrow, 70);
			Harness.Press(Key.Space, 75);
			At(80, () => title = Game.Phase.GetType());
			RunTo(80);

			Assert.Equal(typeof(PausePhase), paused);
			Assert.Equal(stopped1, stopped2);
			Assert.True(resumed);
			Assert.Equal(typeof(PausePhase), pausedByFocus);
			// Time ran between the resume at frame 50 and the focus loss, so it is now below the
			// paused value.
			Assert.True(running < stopped1);
			Assert.Equal(typeof(TitlePhase), title);
		}

		[Fact]
		public void GameOverAtTimeZeroLeadsToRankingOrEntry()
		{
			Type over = null, notRanked = null, ranked = null;
			Game.Phase = new GamePhase();
			// Setting the remaining time to 0 ends the game, and the test expects OverPhase three
			// frames later.
			At(5, () => GameState.TimeIndicator.RemainingTime = 0);
			At(8, () => over = Game.Phase.GetType());
			Harness.Press(Key.Space, 10);
			// The game's own score does not reach the lowest entry of 1000, so Space leads to the
			// ranking; 5000 would place, so it leads to name entry.
			At(15, () => { notRanked = Game.Phase.GetType(); Game.Phase = new OverPhase(5000); });
			Harness.Press(Key.Space, 18);
			At(22, () => ranked = Game.Phase.GetType());
			RunTo(22);

			Assert.Equal(typeof(OverPhase), over);
			Assert.Equal(typeof(RankingPhase), notRanked);
			Assert.Equal(typeof(RegisterPhase), ranked);
		}

		[Fact]
		public void NameEntryPutsTheNameIntoTheRankingAtItsPlace()
		{
			Game.Phase = new RegisterPhase(5500);
			Harness.Press(Key.DownArrow, 2);
			Harness.Press(Key.RightArrow, 6);
			Harness.Press(Key.DownArrow, 10);
			Harness.Press(Key.DownArrow, 14);
			Harness.Press(Key.RightArrow, 18);
			// 押し続けると 30 フレームを過ぎてから 6 フレームごとに送られる
			Game.ReserveProcess(22, () => Harness.Push(Key.UpArrow, true));
			Game.ReserveProcess(22 + 46, () => Harness.Push(Key.UpArrow, false));
			Harness.Press(Key.Space, 72);
			Type entered = null;
			At(76, () => entered = Game.Phase.GetType());
			RunTo(76);

			Assert.Equal(typeof(RankingPhase), entered);
			Assert.Equal("ab6     ", Global.Ranking[6].Name);
			// 5500 goes between 6000 and 5000 at place 6; 5000 moves down to 7 and the old 1000
			// drops off, leaving 2000 at place 10.
			Assert.Equal(new[] { 6000, 5500, 5000, 2000 }, new[] { Global.Ranking[5].Score, Global.Ranking[6].Score, Global.Ranking[7].Score, Global.Ranking[10].Score });
		}

		[Fact]
		public void EscapeLeavesNameEntryWithoutChangingTheRanking()
		{
			Game.Phase = new RegisterPhase(9999);
			Harness.Press(Key.DownArrow, 2);
			Harness.Press(Key.Escape, 6);
			RunTo(10);

			Assert.IsType<RankingPhase>(Game.Phase);
			// Escape leaves name entry for the ranking without inserting 9999, so places 1, 2 and
			// 10 keep their defaults.
			Assert.Equal(new[] { 10000, 9000, 1000 }, new[] { Global.Ranking[1].Score, Global.Ranking[2].Score, Global.Ranking[10].Score });
		}

		[Fact]
		public void RankingGoesBackToTheTitle()
		{
			Game.Phase = new RankingPhase();
			Harness.Press(Key.Space, 3);
			RunTo(6);

			Assert.IsType<TitlePhase>(Game.Phase);
		}

		[Fact]
		public void RankingPlacesScoresHighestFirst()
		{
			Assert.Equal(new[] { "1st", "2nd", "3rd", "4th", "10th" }, new[] { 1, 2, 3, 4, 10 }.Select(Ranking.GetRankString));
			// A score must beat an entry to place: 1001 beats the 1000 at place 10, while 1000
			// ties it and gets 0, which means no place.
			Assert.Equal(new[] { 1, 10, 0, 0 }, new[] { 10001, 1001, 1000, 0 }.Select(Global.Ranking.GetPosition));
			Global.Ranking[1] = new RankingRecord("top", 20000);
			// Setting place 1 pushes every entry down one and drops the last, so the table keeps
			// ten entries.
			Assert.Equal(new[] { 20000, 10000, 2000 }, new[] { Global.Ranking[1].Score, Global.Ranking[2].Score, Global.Ranking[10].Score });
			Assert.Equal(10, Global.Ranking.Count());
		}

		[Fact]
		public void TheRankingIsKeptInTheSaveFile()
		{
			string file = Path.Combine(Path.GetTempPath(), "vector_survive_save.bin");
			Global.Ranking[1] = new RankingRecord("ace", 20000);
			vector_survive.SaveData.Save(file);
			// An empty ranking here means the values checked below can only come from the file.
			Global.Ranking = new Ranking();
			vector_survive.SaveData.Load(file);
			File.Delete(file);

			Assert.Equal("ace", Global.Ranking[1].Name);
			// 10000 is the old first entry, now second after "ace" was put in at place 1.
			Assert.Equal(10000, Global.Ranking[2].Score);
		}
	}
}
