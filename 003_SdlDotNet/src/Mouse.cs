/*
 * Tracks mouse buttons with the same frame counts as Keyboard and converts between window pixels
 * and game coordinates using Game.ScreenScale and Game.Margin. Update runs each tick before the
 * game's update: it saves the last location as PreviousLocation, reads the new cursor position,
 * then adds one to every held button's count. Location and DeltaLocation therefore stay fixed for
 * the whole frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SdlDotNet.Input;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// マウスの入力を取得するための機構を提供します。
	/// </summary>
	public static class Mouse
	{
		private static Dictionary<MouseButton, int> pressedButtons = new Dictionary<MouseButton, int>();

		static Mouse()
		{
			global::SdlDotNet.Core.Events.MouseButtonDown += Events_MouseButtonDown;
			global::SdlDotNet.Core.Events.MouseButtonUp += Events_MouseButtonUp;
		}

		/// <summary>
		/// マウスの位置を取得または設定します。
		/// </summary>
		public static Point2D Location
		{
			get { return _location; }
			set
			{
				_location = value;
				// Moves the real cursor by mapping game coordinates back to window pixels: with
				// scale 2 and a left margin of 10, X 100 becomes pixel 210. The cached value keeps
				// the unrounded coordinates.
				global::SdlDotNet.Input.Mouse.MousePosition = new Point((int)(value.X * Game.ScreenScale + Game.Margin.Left), (int)(value.Y * Game.ScreenScale + Game.Margin.Top));
			}
		}
		private static Point2D _location;

		/// <summary>
		/// 1フレーム前のマウスの位置を取得します。
		/// </summary>
		public static Point2D PreviousLocation { get; private set; }

		/// <summary>
		/// 1フレーム前のマウスの位置とマウスの位置の差分を取得します。
		/// </summary>
		public static Point2D DeltaLocation
		{
			get { return Location - PreviousLocation; }
		}

		/// <summary>
		/// マウスカーソルが表示されているかどうかを取得または設定します。
		/// </summary>
		public static bool Visible
		{
			get { return global::SdlDotNet.Input.Mouse.ShowCursor; }
			set { global::SdlDotNet.Input.Mouse.ShowCursor = value; }
		}

		private static void Events_MouseButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Resetting to 0 restarts the count, so the next Update reports 1 for this button.
			pressedButtons[e.Button] = 0;
		}

		private static void Events_MouseButtonUp(object sender, MouseButtonEventArgs e)
		{
			pressedButtons.Remove(e.Button);
		}

		/// <summary>
		/// マウスボタンの入力状態を取得します。
		/// マウスボタンを押していない状態で0
		/// マウスボタンを押した瞬間に押していた場合に1
		/// その下にも0～で瞬間にマウスボタンを押した時点からのカウンタが渡され、
		/// スルーしないかぎりマウスボタンの押す放す状態を保持し続けます。
		/// </summary>
		/// <param name="button"></param>
		/// <returns></returns>
		public static int GetButtonState(MouseButton button)
		{
			if (pressedButtons.ContainsKey(button))
			{
				return pressedButtons[button];
			}

			return 0;
		}

		/// <summary>
		/// ゲーム入力が行われる直前に呼び出されます。
		/// </summary>
		internal static void Update()
		{
			// The previous position must be saved before _location is overwritten, or the delta
			// would always be zero.
			PreviousLocation = Location;
			_location = GetScaledLocation((Point2D)(PointF)global::SdlDotNet.Input.Mouse.MousePosition);

			MouseButton[] array = new MouseButton[pressedButtons.Keys.Count];
			pressedButtons.Keys.CopyTo(array, 0);
			foreach (MouseButton button in array)
			{
				pressedButtons[button]++;
			}
		}

		private static Point2D GetScaledLocation(Point2D location)
		{
			// The inverse of the Location setter: window pixel 210 with a left margin of 10 and
			// scale 2 gives game X 100. Pixels inside the margin map to negative values or to
			// values past the resolution.
			return new Point2D((float)((location.X - Game.Margin.Left) / Game.ScreenScale), (float)((location.Y - Game.Margin.Top) / Game.ScreenScale));
		}
	}
}
