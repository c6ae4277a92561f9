/*
 * Runs the static SDL-backed Game for a few frames at a time, each test reserving actions at given
 * frame counts and then checking the window surface, input counters, audio channels, debug text or
 * window caption. Each test starts with Harness.Setup in the constructor. Dispose puts resolution,
 * scale, margin and debug text back to 800x600, scale 1, no margin and empty, so a test that
 * changes them does not affect the next. ProbePhase lets a test plug in its own update and render
 * actions. The assembly disables parallel runs because these tests share the static Game.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using SdlDotNet.Input;
using Tao.Sdl;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using Xunit;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;
using Mouse = VelvaLin.GameFramework.SdlDotNet.Mouse;

namespace VectorSurvive.Tests
{
	public class AdapterTests : IDisposable
	{
		/// <summary>
		/// Minimal phase whose update and render steps are replaceable delegates, so a test can log
		/// or draw without writing a real game phase.
		/// </summary>
		class ProbePhase : VelvaLin.GameFramework.SdlDotNet.Phase
		{
			/// <summary>
			/// A no-op by default, so a probe built without an update action still runs.
			/// </summary>
			public Action Updated = () => { };
			/// <summary>
			/// Clears the screen to black by default; the debug console test counts lit pixels and
			/// relies on nothing else being drawn.
			/// </summary>
			public Action<SdlDotNet.Graphics.Surface> Rendered = screen => screen.Fill(Color.Black);

			protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
			{
				Updated();
			}

			protected override void RenderImplementation(SdlDotNetRenderArgs args)
			{
				Rendered(args.Screen);
			}
		}

		public AdapterTests()
		{
			Harness.Setup();
		}

		/// <summary>
		/// Other test classes assume these defaults, for example GameTests warps the mouse to
		/// window pixels that only match game pixels at scale 1 with no margin.
		/// </summary>
		public void Dispose()
		{
			Game.Resolution = new Size(800, 600);
			Game.ScreenScale = 1;
			Game.Margin = new Padding();
			Game.DebugClear();
		}

		[Fact]
		public void RunUpdatesThenRendersIntoScaledBufferInsideMargin()
		{
			// The window size comes from these three values: 40x30 at scale 2 is 80x60, and a
			// margin of 10 on every side gives the 100x80 checked below.
			Game.Resolution = new Size(40, 30);
			Game.ScreenScale = 2;
			Game.Margin = new Padding(10);
			Game.MarginColor = Color.Black;
			string log = "";
			Game.Phase = new ProbePhase { Updated = () => log += "u", Rendered = screen => { log += "r"; screen.Fill(Color.White); } };
			// Quit is reserved at frame 3, so exactly three update/render pairs run; "ururur"
			// shows that each update comes before its render.
			Game.ReserveProcess(3, Game.Quit);
			Game.Run();

			Assert.Equal("ururur", log);
			IntPtr screenSurface = Sdl.SDL_GetVideoSurface();
			// Reads w and h straight from the SDL_Surface, which follow two pointer-sized fields,
			// the same offsets the stub Surface uses.
			Assert.Equal(new Size(100, 80), new Size(System.Runtime.InteropServices.Marshal.ReadInt32(screenSurface, 2 * IntPtr.Size), System.Runtime.InteropServices.Marshal.ReadInt32(screenSurface, 2 * IntPtr.Size + 4)));
			// (9,9) is margin and stays black; (10,10) is the first game pixel and (89,69) the
			// last one (10+80-1, 10+60-1), both white; (90,70) is margin again.
			Assert.Equal(new[] { 0, 0xFFFFFF, 0xFFFFFF, 0 }, new[] { Harness.Pixel(9, 9), Harness.Pixel(10, 10), Harness.Pixel(89, 69), Harness.Pixel(90, 70) });
		}

		[Fact]
		public void KeyAndMouseStatesCountFramesHeldAndLocationIsInGameCoordinates()
		{
			Game.ScreenScale = 2;
			// Left 10, top 20, right 10, bottom 20, at scale 2, so game point (x,y) is window
			// pixel (10+2x, 20+2y).
			Game.Margin = new Padding(10, 20, 10, 20);
			List<int> keys = new List<int>();
			List<int> buttons = new List<int>();
			Game.Phase = new ProbePhase { Updated = () => { keys.Add(Keyboard.GetKeyState(Key.Space)); buttons.Add(Mouse.GetButtonState(MouseButton.SecondaryButton)); } };
			// An action reserved at frame n shows up in the update of frame n+1: Space pressed at
			// 1 reads 1 on the second update, and released at 4 reads 0 from the fifth.
			Game.ReserveProcess(1, () => Harness.Push(Key.Space, true));
			Game.ReserveProcess(4, () => Harness.Push(Key.Space, false));
			// Sets the location in game coordinates; it is also the point the later delta is
			// measured from.
			Game.ReserveProcess(2, () => { Harness.Push(MouseButton.SecondaryButton, true); Mouse.Location = new Point2D(100, 50); });
			Game.ReserveProcess(6, () => Harness.Push(MouseButton.SecondaryButton, false));
			Point2D location = new Point2D();
			Point2D delta = new Point2D();
			// Window pixel (270,60) is game point (130,20) under this margin and scale.
			Game.ReserveProcess(4, () => Sdl.SDL_WarpMouse((short)(10 + 2 * 130), (short)(20 + 2 * 20)));
			Game.ReserveProcess(5, () => { location = Mouse.Location; delta = Mouse.DeltaLocation; });
			Game.ReserveProcess(6, Game.Quit);
			Game.Run();

			Assert.Equal(new[] { 0, 1, 2, 3, 0, 0 }, keys);
			Assert.Equal(new[] { 0, 0, 1, 2, 3, 4 }, buttons);
			// Delta is 130-100=30 and 20-50=-30, measured from the location set at frame 2.
			Assert.Equal(new[] { 130f, 20, 30, -30 }, new[] { location.X, location.Y, delta.X, delta.Y });
		}

		/// <summary>
		/// 一度の Read で一部だけを返すストリームです。
		/// </summary>
		class ChunkedStream : MemoryStream
		{
			/// <summary>
			/// Each Read call returns at most 512 bytes, so a reader that makes a single Read call
			/// would get only part of the data.
			/// </summary>
			public ChunkedStream(byte[] data) : base(data) { }

			public override int Read(byte[] buffer, int offset, int count)
			{
				return base.Read(buffer, offset, Math.Min(count, 512));
			}
		}

		[Fact]
		public void SoundsAndMusicPlayOnFreeChannelsAndFinishedChannelsAreReused()
		{
			// ストリームからも全体を読み込む
			new VelvaLin.GameFramework.SdlDotNet.Sound(new ChunkedStream(vector_survive.Properties.Resources.MenuSelect)).Dispose();
			new VelvaLin.GameFramework.SdlDotNet.Music(new ChunkedStream(vector_survive.Properties.Resources.Bgm1)).Dispose();
			using (VelvaLin.GameFramework.SdlDotNet.Music music = new VelvaLin.GameFramework.SdlDotNet.Music(vector_survive.Properties.Resources.Bgm1))
			using (VelvaLin.GameFramework.SdlDotNet.Sound sound = new VelvaLin.GameFramework.SdlDotNet.Sound(vector_survive.Properties.Resources.MenuSelect))
			{
				// 音量を設定しなければ最大音量で鳴る
				int free = 0;
				// Finds the first channel not playing, which the next sound.Play is expected to
				// use when the volume is checked.
				while (SdlMixer.Mix_Playing(free) != 0)
				{
					free++;
				}
				sound.Play();
				Assert.Equal(128, SdlMixer.Mix_Volume(free, -1));
				music.Play(true);
				Assert.Equal(128, music.Volume);
				music.Stop();

				// A volume set while the music is stopped is expected to still apply on the next
				// Play.
				music.Volume = 40;
				music.Play(true);
				Assert.True(music.IsPlaying);
				Assert.Equal(40, music.Volume);
				music.Volume = 20;
				Assert.Equal(20, music.Volume);

				sound.Volume = 32;
				sound.Play();
				sound.Play();
				// Taken after two plays; after the 600 ms pause, two more plays must not grow the
				// channel count, so channels whose sound has finished are reused.
				int allocated = SdlMixer.Mix_AllocateChannels(-1);
				Thread.Sleep(600);
				sound.Play();
				sound.Play();
				Assert.Equal(allocated, SdlMixer.Mix_AllocateChannels(-1));
				Assert.True(music.IsPlaying);

				music.Stop();
				Assert.False(music.IsPlaying);
			}
		}

		[Fact]
		public void DebugConsoleDrawsNewestLinesUntilCleared()
		{
			Game.Resolution = new Size(200, 40);
			Game.Phase = new ProbePhase();
			List<int> lit = new List<int>();
			Game.DebugWriteLine("debug {0}", 1);
			// Three empty lines are written after "debug 1"; with a 40-pixel-high screen the test
			// expects no lit pixels at frame 4, so only the newest lines that fit are drawn.
			Game.ReserveProcess(2, () => { lit.Add(Harness.LitPixels(200, Game.DebugFont.Height)); Game.DebugWriteLine(""); Game.DebugWriteLine(""); Game.DebugWriteLine(""); });
			Game.ReserveProcess(4, () => { lit.Add(Harness.LitPixels(200, 40)); Game.DebugClear(); Game.DebugWrite("x"); });
			Game.ReserveProcess(6, () => { lit.Add(Harness.LitPixels(200, 40)); Game.DebugClear(); });
			Game.ReserveProcess(8, () => lit.Add(Harness.LitPixels(200, 40)));
			// Reserved after the frame-8 pixel count, and processes for the same frame run in the
			// order reserved, so the count is taken before Quit.
			Game.ReserveProcess(8, Game.Quit);
			Game.Run();

			Assert.True(lit[0] > 0);
			Assert.Equal(0, lit[1]);
			Assert.True(lit[2] > 0);
			Assert.Equal(0, lit[3]);
		}

		[Fact]
		public void CaptionShowsFpsWhenAsked()
		{
			Game.Phase = new ProbePhase();
			Game.WindowCaption = "vs";
			Game.ShowFpsOnCaption = true;
			Game.ReserveProcess(2, Game.Quit);
			Game.Run();
			// The 60 is the default target rate that Dispose in GameTests also restores; the
			// measured fps can be any number of digits.
			Assert.Matches(new Regex(@"^vs \( fps : \d+ / 60 \)$"), Harness.Caption());

			// Run is started again on the same static Game, and with the flag off the caption must
			// be the bare text.
			Game.ShowFpsOnCaption = false;
			Game.ReserveProcess(2, Game.Quit);
			Game.Run();
			Assert.Equal("vs", Harness.Caption());
		}
	}
}
