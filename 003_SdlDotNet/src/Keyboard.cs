/*
 * Tracks held keys by counting frames. A key-down event puts the key in the table at 0 and a
 * key-up event removes it. Update runs once per tick before the game's update and adds one to
 * every entry, so a newly pressed key reads 1 in that update and 2 in the next, and reads 0 once
 * it is released.
 */
using System;
using System.Collections.Generic;
using SdlDotNet.Input;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// キーボードの入力を取得するための機構を提供します。
	/// </summary>
	public static class Keyboard
	{
		private static Dictionary<Key, int> pressedKeys = new Dictionary<Key, int>();

		static Keyboard()
		{
			global::SdlDotNet.Core.Events.KeyboardDown += Events_KeyboardDown;
			global::SdlDotNet.Core.Events.KeyboardUp += Events_KeyboardUp;
		}

		private static void Events_KeyboardDown(object sender, KeyboardEventArgs e)
		{
			pressedKeys[e.Key] = 0;
		}

		private static void Events_KeyboardUp(object sender, KeyboardEventArgs e)
		{
			pressedKeys.Remove(e.Key);
		}

		/// <summary>
		/// キーの入力状態を取得します。
		/// キーを押していない状態で0
		/// キーをゲームの入力を取る瞬間に押していた場合に1
		/// その下にも0～で瞬間にキーを押した時点からのカウンタが渡され、
		/// スルーしないかぎりキーの押す放す状態を保持し続けます。
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static int GetKeyState(Key key)
		{
			if (pressedKeys.ContainsKey(key))
			{
				return pressedKeys[key];
			}

			return 0;
		}

		/// <summary>
		/// ゲーム入力が行われる直前に呼び出されます。
		/// </summary>
		internal static void Update()
		{
			// Keys are copied out first because changing dictionary values while enumerating its
			// Keys collection throws.
			Key[] array = new Key[pressedKeys.Keys.Count];
			pressedKeys.Keys.CopyTo(array, 0);
			foreach (Key key in array)
			{
				pressedKeys[key]++;
			}
		}
	}
}
