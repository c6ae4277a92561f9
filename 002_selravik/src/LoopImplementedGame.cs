using System;
using System.Threading;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 使用するゲームフレームワークオブジェクトを表します。
	/// </summary>
	/// <typeparam name="TUpdateArgs">更新処理の引数クラスです。</typeparam>
	/// <typeparam name="TRenderArgs">描画処理の引数クラスです。</typeparam>
	public abstract class LoopImplementedGame<TUpdateArgs, TRenderArgs> : Game<TUpdateArgs, TRenderArgs>
		where TUpdateArgs : UpdateArgs
		where TRenderArgs : RenderArgs
	{
		/// <summary>
		/// ゲーム全体のループを提供するスレッドの参照です。
		/// </summary>
		private Thread loopThread;

		/// <summary>
		/// ゲームフレームワークオブジェクトの更新部分です。
		/// </summary>
		protected abstract void UpdateSection();

		/// <summary>
		/// ゲームフレームワークオブジェクトの描画部分です。
		/// </summary>
		protected abstract void RenderSection();

		/// <summary>
		/// ゲームフレームワークオブジェクトに与える目標フレームレートを取得または設定します。
		/// </summary>
		public int TargetFps { get; set; }

		/// <summary>
		/// ゲームフレームワークオブジェクトの実際のフレームレートを取得します。
		/// </summary>
		public int RealFps { get; private set; }

		/// <summary>
		/// ゲームループの継続状態を示す値を取得または設定します。
		/// </summary>
		/// <remarks>
		/// falseに設定した場合は、ループ終了後にスレッドの終了が実行かループ処理の再開が可能です。
		/// </remarks>
		protected bool Continue { get; set; }

		/// <summary>
		/// ゲームのループを提供します。
		/// </summary>
		private void Loop()
		{
			// A double keeps fractional intervals, e.g. 1000.0 / 60 ≈ 16.67 ms, so the schedule
			// does not drift by truncation.
			double		frTime = Environment.TickCount;									// フレームレートの基準時刻
			double		fpsTime = Environment.TickCount;									// FPSカウントの基準時刻
			int		fpsCount = 0;									// 1秒間の描画回数

			while (this.Continue)
			{
				// 更新処理
				if (frTime <= Environment.TickCount)
				{
					this.UpdateSection();
					// The next time advances from the previous target, not from now, so a late
					// loop runs updates back to back until it catches up. TargetFps must be
					// positive: with 0 the target becomes infinity and no further update runs.
					frTime += (1000.0 / this.TargetFps);								// 次のフレームタイミングをセット

					// 描画するかどうか
					if (Environment.TickCount < frTime)
					{
						// Drawing happens only while time remains before the next update, so when
						// behind, renders are dropped and updates keep pace.
						this.RenderSection();
						fpsCount++;
					}// if
				}// if

				// 計測FPSタイミング処理
				if (fpsTime <= Environment.TickCount)
				{
					// RealFps counts renders, not updates, over the last one-second window.
					this.RealFps = fpsCount;												// 計測FPS
					fpsCount = 0;													// 描画カウントをリセット
					// Advancing from the old base keeps the windows aligned to exact one-second
					// steps.
					fpsTime += 1000;													// 次のタイミングをセット
				}// if
			}// while
		}// func

		/// <summary>
		/// ゲームのループを開始します。
		/// </summary>
		protected void RunLoop()
		{
			this.Continue = true;
			// As a background thread, the loop does not keep the process alive once foreground
			// threads end.
			this.loopThread = new Thread(this.Loop) { IsBackground = true };
			this.loopThread.Start();
		}// func

		/// <summary>
		/// RunLoop must have been called first, otherwise loopThread is null.
		/// </summary>
		protected void StopLoop()
		{
			this.Continue = false;
			this.loopThread.Abort();
		}// func
	}// class
}// namespace
