using System.Windows.Forms;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// BaseObject<TUpdateArgs, TRenderArgs>のRenderメソッドの引数の親クラスです。
	/// </summary>
	public abstract class RenderArgs : BaseArgs { }// class
}// namespace
