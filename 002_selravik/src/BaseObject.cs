using System;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 更新処理と描画処理をもつゲーム中のオブジェクトの親です。
	/// </summary>
	/// <typeparam name="TUpdateArgs">Updateメソッドの引数の型です。 UpdateArgsから継承しています。</typeparam>
	/// <typeparam name="TRenderArgs">Renderメソッドの引数の型です。 RenderArgsから継承しています。</typeparam>
	public abstract class BaseObject<TUpdateArgs, TRenderArgs>
		where TUpdateArgs : UpdateArgs
		where TRenderArgs : RenderArgs
	{
		/// <summary>
		/// Updateメソッドを呼び出した回数を取得します。 
		/// </summary>
		/// <returns>組み込みフレーム数です。</returns>
		/// <remarks>
		/// 組み込みフレーム数は何らかの原因でリセットされない限り更新を続けます。
		/// </remarks>
		public int Frames { get; private set; }

		/// <summary>
		/// 最近の更新処理の開始から終了までにかかったミリ秒数を取得します。
		/// </summary>
		/// <returns>Updateメソッドでの処理にかかったミリ秒数です。</returns>
		public int UpdateTime { get; private set; }

		/// <summary>
		/// 最近の描画処理の開始から終了までにかかったミリ秒数を取得します。
		/// </summary>
		/// <returns>Renderメソッドでの処理にかかったミリ秒数です。</returns>
		public int RenderTime { get; private set; }

		/// <summary>
		/// 組み込みフレーム数の値を増やしつつUpdateImplementation(TUpdateArgs)メソッドを呼び出します。
		/// </summary>
		/// <param name="args">UpdateImplementation(TUpdateArgs)メソッドに与えられる引数です。</param>
		public void Update(TUpdateArgs args)
		{
			// 更新処理の開始時間を記録
			int startTime = System.Environment.TickCount;

			// 組み込みフレーム数を増やす
			Frames++;

			// 更新処理を委ねる
			UpdateImplementation(args);

			// 更新時間を設定
			UpdateTime = System.Environment.TickCount - startTime;
		}// func

		/// <summary>
		/// RenderImplementation(TRenderArgs)を呼び出し、実装を任せます。
		/// </summary>
		/// <param name="args">RenderImplementation(TRenderArgs)メソッドに与えられる引数です。</param>
		public void Render(TRenderArgs args)
		{
			// 描画処理の開始時間を記録
			int startTime = System.Environment.TickCount;

			// 描画処理を委ねる
			RenderImplementation(args);

			// 描画時間を設定
			RenderTime = System.Environment.TickCount - startTime;
		}// func

		/// <summary>
		/// 更新処理の実装を提供します。記述は任意です。
		/// </summary>
		/// <param name="args">更新処理に必要な引数です。</param>
		/// <remarks>オーバーライドし、具体的な処理を記述して下さい。</remarks>
		protected virtual void UpdateImplementation(TUpdateArgs args) { }

		/// <summary>
		/// 描画処理を実装します。記述は任意です。
		/// </summary>
		/// <param name="args">描画処理に必要な引数です。</param>
		/// <remarks>オーバーライドし、具体的な処理を記述して下さい。</remarks>
		protected virtual void RenderImplementation(TRenderArgs args) { }
	}// class
}// namespace
