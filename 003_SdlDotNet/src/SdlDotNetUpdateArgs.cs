namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	///  <see cref="VelvaLin.GameFramework.SdlDotNet"/>で使われる<see cref="UpdateArgs"/>の実装です。
	/// </summary>
	public class SdlDotNetUpdateArgs : UpdateArgs
	{
		/// <summary>
		/// Adds no state. It only fixes the generic update argument type.
		/// </summary>
		public SdlDotNetUpdateArgs() : base() {}
	}
}
