namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// <see cref="SdlDotNet"/> で使われる <see cref="Component&lt;TUpdateArgs,TRenderArgs&gt;"/> の実装基盤です。
	/// </summary>
	public abstract class Component : Component<SdlDotNetUpdateArgs, SdlDotNetRenderArgs>
	{
	}
}
