using SdlDotNet.Graphics;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	///  <see cref="VelvaLin.GameFramework.SdlDotNet"/>で使われる<see cref="RenderArgs"/>の実装です。
	/// </summary>
	public class SdlDotNetRenderArgs : RenderArgs
	{
		/// <summary>
		/// 指定のパラメータを設定して<see cref="SdlDotNetRenderArgs"/>の新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="screen">描画先の面</param>
		public SdlDotNetRenderArgs(Surface screen)
			: base()
		{
			// Components draw onto this surface. It can only be set here.
			Screen = screen;
		}

		/// <summary>
		/// 描画先の面を取得します。
		/// </summary>
		public Surface Screen { get; private set; }
	}
}
