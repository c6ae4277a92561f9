using VelvaLin.GameFramework;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// <see cref="SdlDotNet"/> で使われる <see cref="Phase&lt;TUpdateArgs,TRenderArgs&gt;"/> の実装基盤です。
	/// </summary>
	public abstract class Phase : Phase<SdlDotNetUpdateArgs, SdlDotNetRenderArgs>
	{
	}
}
