namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 更新と描画の区切りで切り替わる単位の抽象クラスです。
	/// </summary>
	/// <typeparam name="TUpdateArgs">Updateメソッドの引数の型です。UpdateArgsクラスから継承しています。</typeparam>
	/// <typeparam name="TRenderArgs">Renderメソッドの引数の型です。RenderArgsクラスから継承しています。</typeparam>
	public abstract class Phase<TUpdateArgs, TRenderArgs> : BaseObject<TUpdateArgs, TRenderArgs>
		where TUpdateArgs : UpdateArgs
		where TRenderArgs : RenderArgs
	{ }// class
}// namespace
