// SdlDotNet の代替です (stubs/)。SdlDotNet はどのレジストリにも無いため、呼ばれる部分だけを Tao.Sdl の SDL 1.2 で実装しています。
using System;
using System.Drawing;
using Tao.Sdl;

namespace SdlDotNet.Input
{
	/// <summary>
	/// キー。値は SDL のキーシンボルです。
	/// </summary>
	public enum Key
	{
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
	}

	/// <summary>
	/// マウスボタン。値は SDL のボタン番号です。
	/// </summary>
	public enum MouseButton
	{
		PrimaryButton = 1,
		SecondaryButton = 3,
	}

	/// <summary>
	/// アクティブ状態の種類。値は SDL の SDL_APPMOUSEFOCUS などです。
	/// </summary>
	[Flags]
	public enum Focus
	{
		Mouse = 1,
	}

	public class KeyboardEventArgs : EventArgs
	{
		public KeyboardEventArgs(Key key)
		{
			Key = key;
		}

		public Key Key { get; private set; }
	}

	public class MouseButtonEventArgs : EventArgs
	{
		public MouseButtonEventArgs(MouseButton button)
		{
			Button = button;
		}

		public MouseButton Button { get; private set; }
	}

	public static class Mouse
	{
		/// <summary>
		/// ウィンドウ内のカーソル位置です。設定するとカーソルを移動します。
		/// </summary>
		public static Point MousePosition
		{
			get
			{
				int x, y;
				Sdl.SDL_GetMouseState(out x, out y);
				return new Point(x, y);
			}
			set { Sdl.SDL_WarpMouse((short)value.X, (short)value.Y); }
		}

		public static bool ShowCursor
		{
			get { return Sdl.SDL_ShowCursor(Sdl.SDL_QUERY) == 1; }
			set { Sdl.SDL_ShowCursor(value ? 1 : 0); }
		}
	}
}
