using System.Windows.Forms;
using System.Collections.Generic;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 使用するゲームフレームワークオブジェクトを表します。
	/// </summary>
	/// <typeparam name="TUpdateArgs">更新処理の引数クラスです。</typeparam>
	/// <typeparam name="TRenderArgs">描画処理の引数クラスです。</typeparam>
	/// <see cref="VelvaLin.GameFramework.LoopImplementedGame{TUpdateArgs, TRenderArgs}"/>
	public abstract class Game<TUpdateArgs, TRenderArgs> : BaseObject<TUpdateArgs, TRenderArgs>
		where TUpdateArgs : UpdateArgs
		where TRenderArgs : RenderArgs
	{
		/// <summary>
		/// 現在のフェーズを取得または設定します。
		/// </summary>
		/// <returns>現在のフェーズです。</returns>
		/// <remarks>Update()、Render()で処理が実行されます。</remarks>
		public Phase<TUpdateArgs, TRenderArgs> Phase { get; set; }

		/// <summary>
		/// 現在のフェーズを格納するフィールドです。
		/// </summary>
		private Phase<TUpdateArgs, TRenderArgs> currentPhase;

		/// <summary>
		/// delayedProcesses登録先フレーム数とメソッドのペアを格納するディクショナリです。
		/// </summary>
		private Dictionary<int, MethodInvoker> delayedProcesses;

		/// <summary>
		/// Velvalin.GameFramework.Game(TUpdateArgs, TRenderArgs)クラスのメソッドを使えるようにします。
		/// </summary>
		public Game()
			:base()
		{
			// 予約済み処理ディクショナリの初期化
			this.delayedProcesses = new Dictionary<int, MethodInvoker>();
		}// func

		/// <summary>
		/// ゲームフレームワークオブジェクトの更新処理です。
		/// </summary>
		/// <param name="args">BaseObject(TUpdateArgs, TRenderArgs).Update(TUpdateArgs)に与えられた引数クラスの参照です。</param>
		protected override void UpdateImplementation(TUpdateArgs args)
		{
			// The base implementation is empty. The call keeps the chain intact if a class between
			// BaseObject and Game overrides it.
			base.UpdateImplementation(args);
			
			// フェーズの設定
			this.currentPhase = this.Phase;

			// フェーズを更新
			if (this.currentPhase != null) this.currentPhase.Update(args);

			// 姑息
			if (this.delayedProcesses.ContainsKey(this.Frames))
			{
				// Frames was already incremented by BaseObject.Update, so this is the count
				// including this call. Reserved methods run after the phase update of the same
				// frame. Methods combined under one key run in registration order.
				this.delayedProcesses[this.Frames]();
				// Removal happens only after the invocation returns. If an invoked method throws,
				// the entry stays in the dictionary.
				this.delayedProcesses.Remove(this.Frames);
			}// if
		}// func

		/// <summary>
		/// ゲームフレームワークオブジェクトの描画処理です。
		/// </summary>
		/// <param name="args">BaseObject(TUpdateArgs, TRenderArgs).Render(TRenderArgs)に与えられた引数クラスの参照です。</param>
		protected override void RenderImplementation(TRenderArgs args)
		{
			// This uses the phase captured by the last UpdateImplementation rather than Phase. A
			// new Phase is therefore drawn only after the next Update, and nothing is drawn before
			// the first Update.
			base.RenderImplementation(args);

			// 現在のフェーズを描画
			if (this.currentPhase != null) this.currentPhase.Render(args);
		}// func

		/// <summary>
		/// 登録したメソッドをフレームワークオブジェクトの更新メソッドの呼び出し数に従って実行します。
		/// </summary>
		/// <param name="delayFrames">登録したメソッドを実行するまでの待機フレーム数です。</param>
		/// <param name="process">delayFrames数後に実行するメソッドです。引数、返り値共に持っていてはいけません。</param>
		public void ReserveProcess(uint delayFrames, MethodInvoker process)
		{
			// 遅延処理メソッドを登録
			int targetFrame = this.Frames + (int) delayFrames;
			// The key is relative to the current count. Called at Frames 10 with delayFrames 3,
			// the key is 13, so the method runs on the third Update after the call.
			if (!this.delayedProcesses.ContainsKey(targetFrame))
			{
				// Same-frame reservations share one key as a multicast delegate rather than
				// overwriting each other.
				this.delayedProcesses[targetFrame] = process;
			}// if
			else
			{
				// 上記の条件が弾かれたということは、同じフレームに登録済みのメソッドが存在
				this.delayedProcesses[targetFrame] += process;
			}// else
		}// func

		/// <summary>
		/// Updateメソッドと、Renderメソッドを実行し、ゲームを開始します。
		/// </summary>
		/// <remarks>
		/// このメソッドはゲームの開始前に呼び出して下さい。
		/// </remarks>
		public abstract void Run();

		/// <summary>
		/// ゲームを終了します。
		/// </summary>
		/// <remarks>
		/// 終了処理とゲーム終了は異なるため、このメソッドを呼び出す前に終了処理を実行して下さい。
		/// </remarks>
		public abstract void Quit();
	}// class
}// namespace
