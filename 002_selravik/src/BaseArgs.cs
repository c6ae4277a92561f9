using System.Windows.Forms;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// BaseObject<TUpdateArgs, TRenderArgs>のUpdateメソッド・Renderメソッドの引数の親クラスです。
	/// </summary>
	public abstract class BaseArgs { }// class
}// namespace
