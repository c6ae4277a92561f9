using System.Windows.Forms;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// BaseObject<TUpdateArgs, TRenderArgs>のUpdateメソッドの引数の親クラスです。
	/// </summary>
	public abstract class UpdateArgs : BaseArgs { }// class
}// namespace
