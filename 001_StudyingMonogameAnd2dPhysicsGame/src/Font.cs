/*
 * Draws text as line geometry from a fixed set of vector glyphs. The static constructor parses
 * each glyph resource once, halves it and keys it by character. The GetStringGeometry overloads
 * fill in defaults and call the full version. The full version places one glyph per character, one
 * cell apart, offset so the anchor sits where the alignment options ask. It then recolors every
 * segment and scales the whole result by the requested size.
 */
using System.Collections.Generic;
using vector_survive.Properties;
using System.Drawing;
using VelvaLin.GameFramework;

namespace vector_survive
{
	static class Font
	{
		public enum HorizontalPosition { Left, Center, Right }
		public enum VerticalPosition { Top, Middle, Bottom }

		/// <summary>
		/// Glyphs keyed by character, already scaled by one half; filled once by the static
		/// constructor and only read afterwards.
		/// </summary>
		private static Dictionary<char, Geometry> geometries;

		static Font()
		{
			// Glyphs are listed in the same order as the characters in chars below, 50 of each, so
			// entry i belongs to chars[i]; the empty Geometry is the space character.
			Geometry[] geos = new Geometry[]
			{
				new Geometry(Resources.FontLetter0),
				new Geometry(Resources.FontLetter1),
				new Geometry(Resources.FontLetter2),
				new Geometry(Resources.FontLetter3),
				new Geometry(Resources.FontLetter4),
				new Geometry(Resources.FontLetter5),
				new Geometry(Resources.FontLetter6),
				new Geometry(Resources.FontLetter7),
				new Geometry(Resources.FontLetter8),
				new Geometry(Resources.FontLetter9),
				new Geometry(Resources.FontLetterA),
				new Geometry(Resources.FontLetterB),
				new Geometry(Resources.FontLetterC),
				new Geometry(Resources.FontLetterD),
				new Geometry(Resources.FontLetterE),
				new Geometry(Resources.FontLetterF),
				new Geometry(Resources.FontLetterG),
				new Geometry(Resources.FontLetterH),
				new Geometry(Resources.FontLetterI),
				new Geometry(Resources.FontLetterJ),
				new Geometry(Resources.FontLetterK),
				new Geometry(Resources.FontLetterL),
				new Geometry(Resources.FontLetterM),
				new Geometry(Resources.FontLetterN),
				new Geometry(Resources.FontLetterO),
				new Geometry(Resources.FontLetterP),
				new Geometry(Resources.FontLetterQ),
				new Geometry(Resources.FontLetterR),
				new Geometry(Resources.FontLetterS),
				new Geometry(Resources.FontLetterT),
				new Geometry(Resources.FontLetterU),
				new Geometry(Resources.FontLetterV),
				new Geometry(Resources.FontLetterW),
				new Geometry(Resources.FontLetterX),
				new Geometry(Resources.FontLetterY),
				new Geometry(Resources.FontLetterZ),
				new Geometry(),
				new Geometry(Resources.FontSymbolDot),
				new Geometry(Resources.FontSymbolLt),
				new Geometry(Resources.FontSymbolGt),
				new Geometry(Resources.FontSymbolBigLt),
				new Geometry(Resources.FontSymbolBigGt),
				new Geometry(Resources.FontSymbolPlus),
				new Geometry(Resources.FontSymbolMinus),
				new Geometry(Resources.FontSymbolUpArrow),
				new Geometry(Resources.FontSymbolRightArrow),
				new Geometry(Resources.FontSymbolDownArrow),
				new Geometry(Resources.FontSymbolLeftArrow),
				new Geometry(Resources.FontSymbolUnderline),
				new Geometry(Resources.FontSymbolSlash),
			};

			// Only lowercase letters are keyed, so an uppercase character finds no glyph and is
			// drawn as a blank cell.
			string chars = "0123456789abcdefghijklmnopqrstuvwxyz .()[]+-↑→↓←_/";

			// Halving every glyph here means each glyph fits the unit-wide cells that the layout
			// offsets in GetStringGeometry use.
			Transform2D transformation = new Transform2D().Scale(1.0f / 2);

			geometries = new Dictionary<char, Geometry>();
			for (int i = 0; i < chars.Length; i++)
			{
				geometries[chars[i]] = geos[i].GetTransformedGeometry(transformation);
			}
		}

		/// <summary>
		/// 文字列のポリゴンを返します。
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="size">文字列の大きさを指定します。単位はピクセルです。</param>
		/// <returns>文字列のポリゴン</returns>
		public static Geometry GetStringGeometry(string text, Color color, float size)
		{
			// Uses a gap of 0.5, so each cell advances 1.5 units before scaling.
			return GetStringGeometry(text, color, size, 0.5f);
		}

		/// <summary>
		/// 文字列のポリゴンを返します。
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="size">文字列の大きさを指定します。単位はピクセルです。</param>
		/// <param name="gap">文字間の空間を指定します。文字の大きさに比例します。</param>
		/// <returns>文字列のポリゴン</returns>
		public static Geometry GetStringGeometry(string text, Color color, float size, float gap)
		{
			// Defaults to centering the text horizontally on the anchor.
			return GetStringGeometry(text, color, size, gap, HorizontalPosition.Center);
		}

		/// <summary>
		/// 文字列のポリゴンを返します。
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="size">文字列の大きさを指定します。単位はピクセルです。</param>
		/// <param name="gap">文字間の空間を指定します。文字の大きさに比例します。</param>
		/// <param name="standardPointHorizontal">標準となる X 座標の位置を指定します。</param>
		/// <returns>文字列のポリゴン</returns>
		public static Geometry GetStringGeometry(string text, Color color, float size, float gap, HorizontalPosition standardPointHorizontal)
		{
			// Defaults to vertical Middle, which applies no vertical offset.
			return GetStringGeometry(text, color, size, gap, standardPointHorizontal, VerticalPosition.Middle);
		}

		/// <summary>
		/// 文字列のポリゴンを返します。
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <param name="size">文字列の大きさを指定します。単位はピクセルです。</param>
		/// <param name="gap">文字間の空間を指定します。文字の大きさに比例します。</param>
		/// <param name="standardPointHorizontal">標準となる X 座標の位置を指定します。</param>
		/// <param name="standardPointVertical">標準となる Y 座標の位置を指定します。</param>
		/// <returns>文字列のポリゴン</returns>
		public static Geometry GetStringGeometry(string text, Color color, float size, float gap, HorizontalPosition standardPointHorizontal, VerticalPosition standardPointVertical)
		{
			Geometry geometry = new Geometry();
			// Advance from one character to the next: one cell plus the gap, in unscaled units.
			Transform2D delta = new Transform2D().Translate(1 + gap, 0);
			Transform2D transformation = new Transform2D();
			switch (standardPointHorizontal)
			{
				case HorizontalPosition.Left:
					// Moves the first character's origin half a cell right, so the text starts at
					// the anchor.
					transformation = transformation.Translate(0.5f, 0);
					break;
				case HorizontalPosition.Center:
					// Centers the origins of the first and last character on the anchor; for "abc"
					// with gap 0.5 the shift is -(2)(1.5)/2 = -1.5, putting origins at -1.5, 0 and
					// 1.5.
					transformation = transformation.Translate(-(text.Length - 1) * (1 + gap) / 2, 0);
					break;
				case HorizontalPosition.Right:
					// Puts the last character's origin half a cell left of the anchor; for "abc"
					// with gap 0.5 that is -3 - 0.5 = -3.5.
					transformation = transformation.Translate(-(text.Length - 1) * (1 + gap) - 0.5f, 0);
					break;
			}
			switch (standardPointVertical)
			{
				case VerticalPosition.Top:
					// Middle has no case because the glyph origin is already the vertical anchor.
					transformation = transformation.Translate(0, 0.5f);
					break;
				case VerticalPosition.Bottom:
					transformation = transformation.Translate(0, -0.5f);
					break;
			}

			foreach (char ch in text)
			{
				// Characters with no glyph add nothing, but the advance below still runs, so they
				// leave a space.
				if (geometries.ContainsKey(ch))
				{
					geometry.Add(geometries[ch].GetTransformedGeometry(transformation));
				}
				// Appends the advance, so the nth character is offset by n times (1 + gap).
				transformation = transformation.Append(delta);
			}

			// Overrides each glyph's own colors with the requested color; the element is written
			// back so the change holds whether Segment is a value or a reference type.
			for (int i = 0; i < geometry.Segments.Count; i++)
			{
				Segment seg = geometry.Segments[i];
				seg.Color = color;
				geometry.Segments[i] = seg;
			}

			// Scaling happens last, so size multiplies every offset and the gap too; with size 8
			// the centered "abc" origins land at -12, 0 and 12.
			geometry = geometry.GetTransformedGeometry(new Transform2D().Scale(size));

			return geometry;
		}
	}
}
