namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 更新処理と描画処理をもつ部品の抽象クラスです。
	/// </summary>
	/// <typeparam name="TUpdateArgs">Updateメソッドの引数の型です。UpdateArgsクラスから継承しています。</typeparam>
	/// <typeparam name="TRenderArgs">Renderメソッドの引数の型です。RenderArgsクラスから継承しています。</typeparam>
	public abstract class Component<TUpdateArgs, TRenderArgs> : BaseObject <TUpdateArgs, TRenderArgs>
		where TUpdateArgs : UpdateArgs 
		where TRenderArgs : RenderArgs 
	{ }// calss
}// namespace
