namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// <see cref="Keyboard.GetKeyState"/> の返す入力状態の値です。
	/// </summary>
	public static class KeyPhase
	{
		/// <summary>
		/// キーをゲームの入力を取る瞬間に押していた状態です。
		/// </summary>
		public const int Pressed = 1;
	}
}
