/*
 * Tests framework pieces that need no window: 2D and 3D transform order, weighted random choice,
 * saving and loading objects to a file, phase and reserved-process scheduling, the timed loop and
 * random ranges. Phase scheduling runs through StepGame, whose Run and Quit do nothing, so the
 * test calls Update and Render by hand and the frame count moves only with Update. CountingGame
 * instead uses the real loop and only counts updates. Process order, frame counts and value ranges
 * are checked against worked numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using VelvaLin.GameFramework;
using Xunit;
using Random = VelvaLin.GameFramework.Random;

namespace VectorSurvive.Tests
{
	public class FrameworkTests
	{
		[Fact]
		public void Transform2DAppliesOperationsInOrder()
		{
			// Operations apply in call order: (1,1) scaled by (2,3) is (2,3), turned 90 degrees
			// counterclockwise is (-3,2), then moved by (10,20) is (7,22).
			Point2D p = new Transform2D().Scale(2, 3).RotateDeg(90).Translate(new Point2D(10, 20)).Apply(new Point2D(1, 1));
			Assert.Equal(10 - 3, p.X, 3);
			Assert.Equal(20 + 2, p.Y, 3);

			// Append applies its argument afterwards: (1,0) turned by pi is (-1,0), then scaled by
			// 2 is (-2,0).
			Point2D q = new Transform2D().Rotate((float)Math.PI).Append(new Transform2D().Scale(2)).Apply(new Point2D(1, 0));
			Assert.Equal(-2, q.X, 3);
			Assert.Equal(0, q.Y, 3);
		}

		[Fact]
		public void Transform3DRotatesAroundEachAxis()
		{
			Point3D x = new Transform3D().RotateDegZ(90).Apply(new Point3D(1, 0, 0));
			Assert.Equal(new[] { 0f, 1, 0 }, new[] { (float)Math.Round(x.X, 3), (float)Math.Round(x.Y, 3), (float)Math.Round(x.Z, 3) });
			Point3D y = new Transform3D().RotateY((float)Math.PI / 2).Apply(new Point3D(0, 0, 1));
			Assert.Equal(1, y.X, 3);
			// (0,1,0) turned about X by a quarter turn is (0,0,1), scaled to (0,0,2), then moved
			// to (1,2,5).
			Point3D z = new Transform3D().RotateX((float)Math.PI / 2).Scale(2).Translate(new Point3D(1, 2, 3)).Apply(new Point3D(0, 1, 0));
			Assert.Equal(new[] { 1f, 2, 5 }, new[] { (float)Math.Round(z.X, 3), (float)Math.Round(z.Y, 3), (float)Math.Round(z.Z, 3) });
		}

		[Fact]
		public void ProbabilisticListPicksByWeight()
		{
			ProbabilisticList<string> list = new ProbabilisticList<string>();
			list["linear"] = 3;
			list["chase"] = 1;
			list["gone"] = 5;
			// Setting a weight of 0 takes the item out of the draw; if "gone" were ever picked,
			// the counts lookup would throw because it has no entry.
			list["gone"] = 0;
			Dictionary<string, int> counts = new Dictionary<string, int> { { "linear", 0 }, { "chase", 0 } };
			for (int i = 0; i < 4000; i++)
			{
				counts[list.GetRandomItem()]++;
			}
			// Weights 3 and 1 give a ratio near 3; the range leaves room for chance over 4000
			// picks.
			Assert.InRange(counts["linear"] / (double)counts["chase"], 2.5, 3.6);
			Assert.Equal(0, list["gone"]);
		}

		[Fact]
		public void ProbabilisticListWithNoWeightThrows()
		{
			ProbabilisticList<int> list = new ProbabilisticList<int>();
			list[1] = 2;
			list[1] = 0;
			// Assert.Throws needs exactly System.Exception, not a subclass, when every weight is
			// zero.
			Assert.Throws<Exception>(() => list.GetRandomItem());
		}

		[Serializable]
		public class Scores : SaveData<Scores>
		{
			public static List<int> Current = new List<int>();
			private List<int> saved;

			/// <summary>
			/// Copies the static list into an instance field just before saving, since static
			/// fields are not serialized with the object.
			/// </summary>
			protected override void Prepare()
			{
				saved = new List<int>(Current);
			}

			/// <summary>
			/// Runs after loading and puts the saved list back into the static field.
			/// </summary>
			protected override void Restore()
			{
				Current = saved;
			}
		}

		[Fact]
		public void SaveDataRestoresWhatPrepareStored()
		{
			string file = Path.GetTempFileName();
			Scores.Current = new List<int> { 3, 1, 4 };
			Scores.Save(file);
			Scores.Current = new List<int>();
			Scores.Load(file);
			Assert.Equal(new[] { 3, 1, 4 }, Scores.Current);

			// Reuses the same temp file, overwriting the Scores data.
			ObjectSerializer<string[]>.SaveFile(file, new[] { "a", "b" });
			Assert.Equal(new[] { "a", "b" }, ObjectSerializer<string[]>.LoadFile(file));
			File.Delete(file);
		}

		public class Args : UpdateArgs { }

		public class RArgs : RenderArgs { }

		public class LogPhase : Phase<Args, RArgs>
		{
			public List<string> Log = new List<string>();

			protected override void UpdateImplementation(Args args)
			{
				Log.Add("u" + Frames);
			}

			protected override void RenderImplementation(RArgs args)
			{
				Log.Add("r" + Frames);
			}
		}

		public class StepGame : Game<Args, RArgs>
		{
			/// <summary>
			/// Run and Quit do nothing, so no loop runs and frames advance only through the test's
			/// own Update calls.
			/// </summary>
			public override void Run() { }

			public override void Quit() { }
		}

		[Fact]
		public void GameRunsItsPhaseAndReservedProcesses()
		{
			StepGame game = new StepGame();
			LogPhase phase = new LogPhase();
			game.Phase = phase;
			game.Update(new Args());
			game.Render(new RArgs());
			game.ReserveProcess(2, () => phase.Log.Add("a"));
			game.ReserveProcess(2, () => phase.Log.Add("b"));
			game.ReserveProcess(0, () => phase.Log.Add("never"));
			for (int i = 0; i < 3; i++)
			{
				game.Update(new Args());
			}
			// u1 and r1 share a frame count. Processes reserved at Frames=1 with a delay of 2 run
			// after u3, in reservation order. The one with delay 0 never runs in these updates.
			Assert.Equal(new[] { "u1", "r1", "u2", "u3", "a", "b", "u4" }, phase.Log);
		}

		public class CountingGame : LoopImplementedGame<Args, RArgs>
		{
			public int Updates;

			protected override void UpdateSection()
			{
				Updates++;
			}

			protected override void RenderSection() { }

			public override void Run()
			{
				RunLoop();
			}

			public override void Quit()
			{
				StopLoop();
			}
		}

		[Fact]
		public void LoopCallsUpdateAtTargetFpsUntilStopped()
		{
			CountingGame game = new CountingGame { TargetFps = 50 };
			// Run has to return while the loop keeps going, because this same thread sleeps and
			// then calls Quit.
			game.Run();
			Thread.Sleep(1500);
			game.Quit();
			int updates = game.Updates;
			// 50 fps for 1.5 s is about 75 updates; the wide range allows for timer jitter.
			Assert.InRange(updates, 1, 90);
			Assert.InRange(game.RealFps, 0, game.TargetFps + 1);
			Thread.Sleep(200);
			// No updates after Quit returns, so the loop has fully stopped.
			Assert.Equal(updates, game.Updates);
		}

		[Fact]
		public void RandomValuesStayInTheirRanges()
		{
			for (int i = 0; i < 1000; i++)
			{
				// The upper bound is exclusive and GetDouble stays below 1.
				Assert.InRange(Random.Get(16, 32), 16, 31);
				Assert.InRange(Random.Get(2), 0, 1);
				Assert.InRange(Random.GetDouble(), 0, 0.999999);
				Assert.InRange(StaticRandom.Get(5, 8), 5, 7);
				Assert.InRange(StaticRandom.Get(3), 0, 2);
				Assert.InRange(StaticRandom.GetDouble(), 0, 0.999999);
			}
		}
	}
}
