/*
 * Runs the frame loop on SdlDotNet events. Each Tick refreshes the caption, rebuilds the window
 * and buffer if a size-related setting changed, advances Keyboard and Mouse, calls the game's
 * Update and Render and the debug overlay, then scales the buffer onto the window. The game always
 * draws into bufferSurface at the base Resolution; ScreenScale and Margin are applied only by the
 * final blit. Property setters only raise videoModeUpdated, so the video mode changes at the next
 * tick. Quit only sets a flag that is acted on at the end of a tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SdlDotNet.Graphics;
using SdlDotNet.Core;
using SdlDotNet.Input;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// このフレームワークで一つのゲームのゲーム本体の処理を抽象化します。
	/// </summary>
	internal class SdlDotNetGame
		: Game<SdlDotNetUpdateArgs, SdlDotNetRenderArgs>
	{
		private SdlDotNetUpdateArgs updateArgs;
		private SdlDotNetRenderArgs renderArgs;

		private Surface screenSurface;
		private Surface bufferSurface;

		/// <summary>
		/// Checked only at the end of Events_Tick, so a requested quit still finishes the current
		/// frame.
		/// </summary>
		private bool quitRequested;

		/// <summary>
		/// Set by the window-related setters and cleared once VideoModeUpdate has run.
		/// </summary>
		private bool videoModeUpdated;

		/// <summary>
		/// Lines are separated by '\n' and split again on each DebugRender call.
		/// </summary>
		private string debugConsole;

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public SdlDotNetGame()
		{
			// Resolution starts at 0x0, so this assignment differs and sets videoModeUpdated,
			// which makes the first tick create the surfaces that Events_Tick then draws to.
			Resolution = new Size(640, 480);
			Margin = new Padding();
			MarginColor = Color.Black;
			ScreenScale = 1;

			Fullscreen = false;
			WindowCaption = "";

			TargetFps = 60;

			HasFocus = true;

			debugConsole = "";
			// Loads a font from the Windows fonts folder under the windir environment variable.
			DebugFont = new global::SdlDotNet.Graphics.Font(Environment.GetEnvironmentVariable("windir") + @"\fonts\msgothic.ttc", 16);
			DebugColor = Color.White;

			Events.Tick += Events_Tick;
			Events.AppActive += Events_AppActive;
			Events.Quit += Events_Quit;
		}

		/// <summary>
		/// ゲームの基準描画サイズを取得または設定します。
		/// この値はゲームの内部での解像度となり、<see cref="Rectangle"/>などで使われる画面の座標系の始点と終点になります。
		/// 値を変更した時点ではなく、その後の初めの描画時にウィンドウサイズの再計算が行われます。
		/// </summary>
		public Size Resolution
		{
			get { return _resolution; }
			set
			{
				// Setting the same value does not trigger a window rebuild.
				if (_resolution != value)
				{
					_resolution = value;
					videoModeUpdated = true;
				}
			}
		}
		private Size _resolution;

		/// <summary>
		/// ゲームの基準描画サイズの外側に取る余白領域のサイズを取得または設定します。
		/// 値を変更した時点ではなく、その後の初めの描画時にウィンドウサイズの再計算が行われます。
		/// </summary>
		public Padding Margin
		{
			get { return _margin; }
			set
			{
				if (_margin != value)
				{
					_margin = value;
					videoModeUpdated = true;
				}
			}
		}
		private Padding _margin;

		/// <summary>
		/// ゲームの基準描画サイズの外側に取る余白領域の塗りつぶし色を取得または設定します。
		/// </summary>
		public Color MarginColor
		{
			get;
			set;
		}

		/// <summary>
		/// ゲーム本体の拡大率を取得または設定します。
		/// 値を変更した時点ではなく、その後の初めの描画時にウィンドウサイズの再計算が行われます。
		/// </summary>
		public double ScreenScale
		{
			get { return _screenScale; }
			set
			{
				if (_screenScale != value)
				{
					_screenScale = value;
					videoModeUpdated = true;
				}
			}
		}
		private double _screenScale;

		/// <summary>
		/// ゲームのウィンドウ描画モードにするか、フルスクリーン描画モードにするかを取得または設定します。
		/// 値を変更した時点ではなく、その後の初めの描画時にウィンドウサイズの再計算が行われます。
		/// </summary>
		public bool Fullscreen
		{
			get { return _fullscreen; }
			set
			{
				if (_fullscreen != value)
				{
					_fullscreen = value;
					videoModeUpdated = true;
				}
			}
		}
		private bool _fullscreen;

		/// <summary>
		/// ウィンドウモードでゲームのウィンドウのタイトルバーに表示するアイコンを取得または設定します。
		/// 値を変更した時点ではなく、その後の初めの描画時にウィンドウサイズの再計算が行われます。
		/// </summary>
		public Icon WindowIcon
		{
			get { return _windowIcon; }
			set
			{
				if (_windowIcon != value)
				{
					_windowIcon = value;
					videoModeUpdated = true;
				}
			}
		}
		private Icon _windowIcon;

		/// <summary>
		/// ウィンドウモードでゲームのウィンドウのタイトルバーに表示する文字列を取得または設定します。
		/// </summary>
		public string WindowCaption
		{
			get;
			set;
		}

		/// <summary>
		/// ウィンドウモードでゲームのウィンドウのタイトルバーに表示する文字列の末尾に
		/// 現在の可能なFPS/実際のFPSを表示する機構を有効にするかを取得または設定します。
		/// </summary>
		public bool ShowFpsOnCaption
		{
			get;
			set;
		}

		/// <summary>
		/// ゲームの実行の目標フレームレートを取得または設定します。
		/// </summary>
		public int TargetFps
		{
			// Forwarded directly to the SdlDotNet event loop, so unlike the size settings it
			// applies immediately.
			get { return Events.TargetFps; }
			set { Events.TargetFps = value; }
		}

		/// <summary>
		/// 現在のフレームレートを取得します。
		/// </summary>
		public int RenderFps
		{
			get { return Events.Fps; }
		}

		/// <summary>
		/// ゲームの実行ウィンドウがアクティブであるかを取得します。
		/// </summary>
		public bool HasFocus
		{
			get;
			private set;
		}

		/// <summary>
		/// デバッグ表示で使うフォントを取得または設定します。
		/// </summary>
		public global::SdlDotNet.Graphics.Font DebugFont
		{
			get;
			set;
		}

		/// <summary>
		/// デバッグ表示の文字色を取得または設定します。
		/// </summary>
		public Color DebugColor
		{
			get;
			set;
		}

		private void Events_Tick(object sender, TickEventArgs e)
		{
			// タイトルバー
			string caption = WindowCaption;
			// Appends the measured and target rates, for example " ( fps : 58 / 60 )".
			if (ShowFpsOnCaption)
			{
				caption += string.Format(" ( fps : {0} / {1} )", RenderFps, TargetFps);
			}
			Video.WindowCaption = caption;

			// ビデオモードの更新
			if (videoModeUpdated)
			{
				// Runs before input and drawing so that Mouse conversion and rendering in this
				// tick already use the new surfaces.
				VideoModeUpdate();
				videoModeUpdated = false;
			}

			// 入力の更新
			Keyboard.Update();
			Mouse.Update();

			// ゲームファンクションの実行
			Update(updateArgs);
			// Render draws into bufferSurface through renderArgs, not into the window.
			Render(renderArgs);
			// Runs after Render so the debug text is drawn on top of the game image.
			DebugRender(renderArgs);

			// 描画
			screenSurface.Fill(MarginColor);
			// A scaled copy is made and closed on every frame; at scale 1.5 a 640x480 buffer
			// becomes 960x720.
			Surface scaledSurface = bufferSurface.CreateScaledSurface(ScreenScale);
			screenSurface.Blit(scaledSurface, new Point(Margin.Left, Margin.Top));
			scaledSurface.Close();
			screenSurface.Update();

			// 終了
			if (quitRequested)
			{
				// Runs after the frame has been presented, so the last frame is fully drawn before
				// the loop stops.
				global::SdlDotNet.Core.Events.Close();
				global::SdlDotNet.Core.Events.QuitApplication();
			}
		}

		private void Events_AppActive(object sender, ActiveEventArgs e)
		{
			// Mouse-only focus changes are ignored; HasFocus follows only the other focus events.
			if (e.State == global::SdlDotNet.Input.Focus.Mouse)
			{
				return;
			}

			HasFocus = e.GainedFocus;
		}

		private void Events_Quit(object sender, QuitEventArgs e)
		{
			Quit();
		}

		/// <summary>
		/// ゲームのループ実行を開始します。
		/// </summary>
		public override void Run()
		{
			quitRequested = false;
			global::SdlDotNet.Core.Events.Run();
		}

		/// <summary>
		/// ゲームを終了します。
		/// </summary>
		public override void Quit()
		{
			quitRequested = true;
		}

		/// <summary>
		/// デバッグ表示に文字列を挿入します。改行はされません。
		/// </summary>
		/// <param name="format">書式</param>
		/// <param name="args">数値</param>
		public void DebugWrite(string format, params object[] args)
		{
			// Uses string.Format, so a format string whose placeholders do not match args throws
			// here.
			debugConsole += string.Format(format, args);
		}

		/// <summary>
		/// デバッグ表示に文字列を挿入し改行をします。
		/// </summary>
		/// <param name="format">書式</param>
		/// <param name="args">数値</param>
		public void DebugWriteLine(string format, params object[] args)
		{
			DebugWrite(format, args);
			debugConsole += "\n";
		}

		/// <summary>
		/// デバッグ表示のすべての内容を削除します。
		/// </summary>
		public void DebugClear()
		{
			debugConsole = "";
		}

		/// <summary>
		/// デバッグ表示を行います。
		/// </summary>
		/// <param name="args">描画引数</param>
		public void DebugRender(SdlDotNetRenderArgs args)
		{
			string[] debugConsoleArray = debugConsole.Split('\n');
			// How many lines fit in the base resolution, plus one: height 480 with a 16-pixel font
			// gives 31.
			int maxDrawLines = Game.Resolution.Height / DebugFont.Height + 1;

			int count = 0;
			// Draws only the newest lines: with 40 lines and room for 31, drawing starts at index
			// 9. Text ending in '\n' leaves an empty last entry, which takes up one of those
			// lines.
			for (int i = maxDrawLines < debugConsoleArray.Length ? debugConsoleArray.Length - maxDrawLines : 0; i < debugConsoleArray.Length; i++)
			{
				Surface lineSurface = DebugFont.Render(debugConsoleArray[i], DebugColor);
				args.Screen.Blit(lineSurface, new Point(0, count * DebugFont.Height));
				lineSurface.Close();
				count++;
			}
		}

		/// <summary>
		/// 基準解像度などからビデオモードを計算しやり直します。
		/// </summary>
		private void VideoModeUpdate()
		{
			if (WindowIcon != null)
			{
				Video.WindowIcon(WindowIcon);
			}

			if (screenSurface != null)
			{
				screenSurface.Close();
			}
			// Window size is the scaled resolution plus margins: 640 at scale 1.5 with 10-pixel
			// left and right margins gives a width of 980.
			screenSurface = Video.SetVideoMode((int)(Resolution.Width * ScreenScale + Margin.Horizontal), (int)(Resolution.Height * ScreenScale + Margin.Vertical), false, false, Fullscreen);

			if (bufferSurface != null)
			{
				bufferSurface.Close();
			}
			// The draw buffer stays at the base resolution; scaling happens only when it is
			// blitted to the window.
			bufferSurface = new Surface(Resolution);

			// Both argument objects are recreated so that renderArgs points at the new buffer; the
			// old buffer has just been closed.
			updateArgs = new SdlDotNetUpdateArgs();
			renderArgs = new SdlDotNetRenderArgs(bufferSurface);
		}
	}
}
