using System;
using SdlDotNet.Graphics;
using System.Drawing;
using SdlDotNet.Input;

using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;

namespace vector_survive
{
	class RegisterPhase : BasePhase
	{
		private const float NAME_SIZE = 48; // 文字のサイズ
		private const float NAME_GAP = 0.5f; // 文字間の空間
		private const float CURSOR_SIZE = 16;
		private const float CURSOR_GAP = 3.5f;
		private const float CURSOR_MARGIN = 20; // カーソルにかかるマージン
		private const int CURSOR_AUTO_INTERVAL = 6; // カーソル送りの間隔
		private const int CURSOR_AUTO_WAIT = 30; // この時間ボタンを押しつづけると、カーサーが自動で送られる
		/// <summary>
		/// The name is only ever built from these characters, so IndexOf below always finds the
		/// current one. Index 0 is the space every slot starts with.
		/// </summary>
		private const string AVAILABLE_LETTERS = " abcdefghijklmnopqrstuvwxyz.+-/[]()0123456789";

		private static readonly Sound cursorSound;

		// 固定スクリーン
		private Geometry fixedGeometry;
		private Geometry keyGeometry;

		private int score;
		private string name;
		private int currentPosition;

		static RegisterPhase()
		{
			cursorSound = new Sound(Properties.Resources.MenuSelect);
			cursorSound.Volume = 32;
		}

		public RegisterPhase(int score)
		{
			this.score = score;
			// Starts as NAME_MAX_LENGTH spaces, so every cursor position indexes a real character.
			name = string.Format("{0, " + Ranking.NAME_MAX_LENGTH + "}", string.Empty);

			int position = Global.Ranking.GetPosition(score);

			fixedGeometry = new Geometry();
			keyGeometry = new Geometry();

			Geometry geometry = Font.GetStringGeometry("ranking entry", Color.Gray, Global.CAPTION_SIZE, Global.CAPTION_GAP);
			fixedGeometry.Add(geometry, Game.Resolution.Width / 2, Game.Resolution.Height / 4);

			geometry = Font.GetStringGeometry("you are ranked at " + Ranking.GetRankString(position), Color.Gray, Global.MESSAGE_SIZE);
			fixedGeometry.Add(geometry , Game.Resolution.Width / 2, Game.Resolution.Height / 2 - 72);

			geometry = Font.GetStringGeometry("please entry your name", Color.Gray, Global.MESSAGE_SIZE);
			fixedGeometry.Add(geometry , Game.Resolution.Width / 2, Game.Resolution.Height / 2 + 72);

			geometry = Font.GetStringGeometry("[←][→] move cursor   [↑][↓] select letter", Color.Gray, Global.MESSAGE_SIZE);
			keyGeometry.Add(geometry, Game.Resolution.Width / 2, Game.Resolution.Height - NAME_SIZE);

			geometry = Font.GetStringGeometry("[ escape ] cancel   [ space ] entry", Color.Gray, Global.MESSAGE_SIZE);
			keyGeometry.Add(geometry, Game.Resolution.Width / 2, Game.Resolution.Height - Global.MESSAGE_MARGIN);
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			// カーソル移動
			if (Keyboard.GetKeyState(Key.LeftArrow) == KeyPhase.Pressed)
			{
				currentPosition--;
				// The cursor clamps at both ends instead of wrapping.
				if (currentPosition < 0)
				{
					currentPosition = 0;
				}
			}
			if (Keyboard.GetKeyState(Key.RightArrow) == KeyPhase.Pressed)
			{
				currentPosition++;
				if (Ranking.NAME_MAX_LENGTH <= currentPosition)
				{
					currentPosition = Ranking.NAME_MAX_LENGTH - 1;
				}
			}

			// 文字変更
			int upState = Keyboard.GetKeyState(Key.UpArrow);
			int downState = Keyboard.GetKeyState(Key.DownArrow);
			// Fires on the first pressed frame. After the key has been held past CURSOR_AUTO_WAIT
			// frames, it repeats every CURSOR_AUTO_INTERVAL frames, at states 31, 37, 43 and so
			// on.
			bool up = upState == KeyPhase.Pressed || (CURSOR_AUTO_WAIT < upState && upState % CURSOR_AUTO_INTERVAL == 1);
			bool down = downState == KeyPhase.Pressed || (CURSOR_AUTO_WAIT < downState && downState % CURSOR_AUTO_INTERVAL == 1);
			if (up || down)
			{
				int index = AVAILABLE_LETTERS.IndexOf(name[currentPosition]);
				// If both keys fire in the same frame, up wins.
				index += up ? -1 : 1;
				// After % the index lies strictly between -Length and Length. Up on a space gives
				// -1, which wraps to the last character, '9'.
				index %= AVAILABLE_LETTERS.Length;

				if (index < 0)
				{
					index += AVAILABLE_LETTERS.Length;
				}
				else if (AVAILABLE_LETTERS.Length <= index)
				{
					index -= AVAILABLE_LETTERS.Length;
				}

				// Replaces one character and keeps the length at NAME_MAX_LENGTH.
				name = name.Remove(currentPosition, 1);
				name = name.Insert(currentPosition, AVAILABLE_LETTERS[index].ToString());
				cursorSound.Play();
			}

			// 登録
			if (Keyboard.GetKeyState(Key.Space) == KeyPhase.Pressed)
			{
				int position = Global.Ranking.GetPosition(score);
				RankingRecord record = new RankingRecord(name, score);
				Global.Ranking[position] = record;

				// Passing the position makes the new entry blink on the ranking screen.
				Game.Phase = new RankingPhase(position);
			}

			// 戻る
			if (Keyboard.GetKeyState(Key.Escape) == KeyPhase.Pressed)
			{
				// Escape leaves without touching the ranking.
				Game.Phase = new RankingPhase();
			}
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			// つねに表示
			Geometry geometry;

			// Mask with '_' at the current slot and spaces elsewhere. It places both the arrows
			// and the blinking character.
			string cursorString = string.Empty;
			for (int i = 0; i < Ranking.NAME_MAX_LENGTH; i++)
			{
				cursorString += (i == currentPosition ? '_' : ' ');
			}

			// Spaces are drawn as underscores so that empty slots stay visible.
			string input = name.Replace(' ', '_');
			// The blinking layer draws only the current character. The always-on layer below gets
			// that slot blanked, so only the character under the cursor blinks.
			string cursor = cursorString.Replace('_', input[currentPosition]);
			input = input.Remove(currentPosition, 1).Insert(currentPosition, " ");

			// 点滅表示
			if (MessageBlinkIsActivated())
			{
				// カーソル
				geometry = Font.GetStringGeometry(cursorString.Replace('_', '↑'), Color.Gray, CURSOR_SIZE, CURSOR_GAP);
				Global.FixedGeometry.Add(geometry, Game.Resolution.Width / 2, Game.Resolution.Height / 2 - 24 - CURSOR_MARGIN);

				geometry = Font.GetStringGeometry(cursorString.Replace('_', '↓'), Color.Gray, CURSOR_SIZE, CURSOR_GAP);
				Global.FixedGeometry.Add(geometry, Game.Resolution.Width / 2, Game.Resolution.Height / 2 + 24 + CURSOR_MARGIN);

				// 入力文字列（カーソル付き）
				geometry = Font.GetStringGeometry(cursor, Color.White, NAME_SIZE, NAME_GAP);
				Global.FixedGeometry.Add(geometry, Game.Resolution.Width / 2, Game.Resolution.Height / 2);

				// キー情報
				Global.FixedGeometry.Add(keyGeometry);
			}

			// 入力文字列（カーソル無し、常時表示部分）
			geometry = Font.GetStringGeometry(input, Color.White, NAME_SIZE, NAME_GAP);
			Global.FixedGeometry.Add(geometry, Game.Resolution.Width / 2, Game.Resolution.Height / 2);

			// メッセージ
			Global.FixedGeometry.Add(fixedGeometry);

			// レンダリング
			Global.FixedGeometry.Render(args.Screen);
		}
	}
}
