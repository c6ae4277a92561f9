/*
 * A static front that forwards every setting and call to one SdlDotNetGame, so all code in the
 * process shares a single game instance. Window-related settings (Resolution, Margin, ScreenScale,
 * Fullscreen, WindowIcon) are applied at the next tick, when the window and draw buffer are
 * rebuilt, not when they are set. Configure these before calling Run, which starts the event loop
 * that drives every frame. Mouse reads ScreenScale and Margin from here on every frame to convert
 * cursor positions. Debug text written here is drawn over each frame.
 */
using System.Windows.Forms;
using System.Drawing;

using SdlDotNet.Graphics;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// このフレームワークで一つのゲームのゲーム本体の処理を抽象化します。
	/// </summary>
	public static class Game
	{
		/// <summary>
		/// The single instance behind every member of this class; creating it also subscribes it to
		/// the SdlDotNet tick, focus and quit events.
		/// </summary>
		private static SdlDotNetGame internalGame;

		static Game()
		{
			internalGame = new SdlDotNetGame();
		}

		/// <summary>
		/// 現在実行中のゲームのフェイズを取得または設定します。
		/// </summary>
		public static Phase Phase
		{
			// Returns null when the current phase is not this framework's Phase type.
			get { return internalGame.Phase as Phase; }
			set { internalGame.Phase = value; }
		}

		/// <summary>
		/// ゲームの基準描画サイズを取得または設定します。
		/// この値はゲームの内部での解像度となり、<see cref="Rectangle"/>などで使われる画面の座標系の始点と終点になります。
		/// </summary>
		public static Size Resolution
		{
			get { return internalGame.Resolution; }
			// Takes effect at the next tick, when the window and draw buffer are recreated; it
			// also limits how many debug lines fit on screen.
			set { internalGame.Resolution = value; }
		}

		/// <summary>
		/// ゲームの基準描画サイズの外側に取る余白領域のサイズを取得または設定します。
		/// </summary>
		public static Padding Margin
		{
			get { return internalGame.Margin; }
			// Mouse reads this and ScreenScale on every frame, so a change shifts mouse
			// coordinates at once, even though the window is rebuilt only on the next tick.
			set { internalGame.Margin = value; }
		}

		/// <summary>
		/// ゲームの基準描画サイズの外側に取る余白領域の塗りつぶし色を取得または設定します。
		/// </summary>
		public static Color MarginColor
		{
			get { return internalGame.MarginColor; }
			set { internalGame.MarginColor = value; }
		}

		/// <summary>
		/// ゲーム本体の基準描画サイズを拡大する倍率を取得または設定します。
		/// </summary>
		public static double ScreenScale
		{
			get { return internalGame.ScreenScale; }
			set { internalGame.ScreenScale = value; }
		}

		/// <summary>
		/// ゲームのウィンドウ描画モードにするか、フルスクリーン描画モードにするかを取得または設定します。
		/// </summary>
		public static bool Fullscreen
		{
			get { return internalGame.Fullscreen; }
			set { internalGame.Fullscreen = value; }
		}

		/// <summary>
		/// ウィンドウモードでゲームのウィンドウのタイトルバーに表示するアイコンを取得または設定します。
		/// </summary>
		public static Icon WindowIcon
		{
			get { return internalGame.WindowIcon; }
			set { internalGame.WindowIcon = value; }
		}

		/// <summary>
		/// ウィンドウモードでゲームのウィンドウのタイトルバーに表示する文字列を取得または設定します。
		/// </summary>
		public static string WindowCaption
		{
			get { return internalGame.WindowCaption; }
			set { internalGame.WindowCaption = value; }
		}

		/// <summary>
		/// ウィンドウモードでゲームのウィンドウのタイトルバーに表示する文字列の末尾に
		/// 現在の可能なFPS/実際のFPSを表示する機構を有効にするかを取得または設定します。
		/// </summary>
		public static bool ShowFpsOnCaption
		{
			get { return internalGame.ShowFpsOnCaption; }
			set { internalGame.ShowFpsOnCaption = value; }
		}

		/// <summary>
		/// ゲームの実行の目標フレームレートを取得または設定します。
		/// </summary>
		public static int TargetFps
		{
			get { return internalGame.TargetFps; }
			set { internalGame.TargetFps = value; }
		}

		/// <summary>
		/// 現在のフレームレートを取得します。
		/// </summary>
		public static int RealFps
		{
			// Reports the rate measured by the SdlDotNet event loop, which can be lower than
			// TargetFps.
			get { return internalGame.RenderFps; }
		}

		/// <summary>
		/// ゲームの実行ウィンドウがアクティブであるかを取得します。
		/// </summary>
		public static bool HasFocus
		{
			get { return internalGame.HasFocus; }
		}

		/// <summary>
		/// デバッグ表示で使うフォントを取得または設定します。
		/// </summary>
		public static global::SdlDotNet.Graphics.Font DebugFont
		{
			get { return internalGame.DebugFont; }
			set { internalGame.DebugFont = value; }
		}

		/// <summary>
		/// デバッグ表示の文字色を取得または設定します。
		/// </summary>
		public static Color DebugColor
		{
			get { return internalGame.DebugColor; }
			set { internalGame.DebugColor = value; }
		}

		/// <summary>
		/// ゲームを実行します。
		/// </summary>
		public static void Run()
		{
			// Starts the SDL event loop; each frame after this is driven by its Tick events.
			internalGame.Run();
		}

		/// <summary>
		/// ゲームを終了するようにリクエストし、ゲームを終了します。
		/// </summary>
		public static void Quit()
		{
			// Only requests the stop: the loop closes at the end of a tick, after that frame's
			// update and drawing have finished.
			internalGame.Quit();
		}

		/// <summary>
		/// メソッドを再生ループするのに使うタイミングをリザーブします。
		/// これを使用すると確実に指定時間にそのメソッドが呼ばれるわけではありません。
		/// </summary>
		/// <param name="delayFrames">サイクルの更新頻度</param>
		/// <param name="process">呼ぶメソッド</param>
		public static void ReserveProcess(uint delayFrames, MethodInvoker process)
		{
			internalGame.ReserveProcess(delayFrames, process);
		}

		/// <summary>
		/// デバッグ表示に文字列を挿入します。改行はされません。
		/// </summary>
		/// <param name="format">書式</param>
		/// <param name="args">数値</param>
		public static void DebugWrite(string format, params object[] args)
		{
			// Text builds up across frames and is drawn every frame until DebugClear is called.
			internalGame.DebugWrite(format, args);
		}

		/// <summary>
		/// デバッグ表示に文字列を挿入し改行をします。
		/// </summary>
		/// <param name="format">書式</param>
		/// <param name="args">数値</param>
		public static void DebugWriteLine(string format, params object[] args)
		{
			internalGame.DebugWriteLine(format, args);
		}

		/// <summary>
		/// デバッグ表示のすべての内容を削除します。
		/// </summary>
		public static void DebugClear()
		{
			internalGame.DebugClear();
		}
	}
}
