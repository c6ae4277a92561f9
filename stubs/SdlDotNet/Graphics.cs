// SdlDotNet の代替です (stubs/)。SdlDotNet はどのレジストリにも無いため、呼ばれる部分だけを Tao.Sdl の SDL 1.2, SDL_gfx, SDL_ttf で実装しています。
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using SdlDotNet.Graphics.Primitives;
using Tao.Sdl;

namespace SdlDotNet.Graphics
{
	public static class Video
	{
		public static string WindowCaption
		{
			set { Sdl.SDL_WM_SetCaption(value, value); }
		}

		public static void WindowIcon(Icon icon)
		{
			using (Bitmap bitmap = icon.ToBitmap())
			using (MemoryStream stream = new MemoryStream())
			{
				bitmap.Save(stream, ImageFormat.Bmp);
				Sdl.SDL_WM_SetIcon(Load(stream.ToArray(), rw => Sdl.SDL_LoadBMP_RW(rw, 1)), null);
			}
		}

		public static Surface SetVideoMode(int width, int height, bool resizable, bool openGl, bool fullscreen)
		{
			int flags = Sdl.SDL_SWSURFACE | (resizable ? Sdl.SDL_RESIZABLE : 0) | (openGl ? Sdl.SDL_OPENGL : 0) | (fullscreen ? Sdl.SDL_FULLSCREEN : 0);
			return new Surface(Sdl.SDL_SetVideoMode(width, height, 32, flags));
		}

		/// <summary>
		/// メモリ上のデータを SDL_RWops として読み込み関数に渡します。
		/// </summary>
		internal static IntPtr Load(byte[] data, Func<IntPtr, IntPtr> load)
		{
			GCHandle pin = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				return Check(load(Sdl.SDL_RWFromMem(pin.AddrOfPinnedObject(), data.Length)));
			}
			finally
			{
				pin.Free();
			}
		}

		internal static IntPtr Check(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
			{
				throw new InvalidOperationException(Sdl.SDL_GetError());
			}
			return handle;
		}
	}

	/// <summary>
	/// SDL_Surface です。使われなくなった面はファイナライザで解放されます。
	/// </summary>
	public class Surface
	{
		private long bytes;
		private byte alpha;
		private bool alphaBlending;

		internal Surface(IntPtr handle)
		{
			Handle = Video.Check(handle);
			bytes = Math.Max(1, Size.Width * Size.Height * 4);
			GC.AddMemoryPressure(bytes);
		}

		public Surface(Size size)
			: this(Sdl.SDL_CreateRGBSurface(Sdl.SDL_SWSURFACE, size.Width, size.Height, 32, 0xFF0000, 0xFF00, 0xFF, 0))
		{
		}

		~Surface()
		{
			Close();
		}

		internal IntPtr Handle { get; private set; }

		/// <summary>
		/// SDL_Surface の w, h です。Tao.Sdl の構造体は 64 ビットの並びと合わないため、位置を数えて読みます。
		/// </summary>
		internal Size Size
		{
			get { return new Size(Marshal.ReadInt32(Handle, 2 * IntPtr.Size), Marshal.ReadInt32(Handle, 2 * IntPtr.Size + 4)); }
		}

		public byte Alpha
		{
			set { alpha = value; SetAlpha(); }
		}

		public bool AlphaBlending
		{
			set { alphaBlending = value; SetAlpha(); }
		}

		/// <summary>
		/// 黒を透明色として扱うかどうかです。
		/// </summary>
		public bool Transparent
		{
			set { Sdl.SDL_SetColorKey(Handle, value ? Sdl.SDL_SRCCOLORKEY : 0, 0); }
		}

		public void Fill(Color color)
		{
			Sdl.SDL_Rect rect = new Sdl.SDL_Rect(0, 0, (short)Size.Width, (short)Size.Height);
			Sdl.SDL_FillRect(Handle, ref rect, Sdl.SDL_MapRGB(Marshal.ReadIntPtr(Handle, IntPtr.Size), color.R, color.G, color.B));
		}

		public void Blit(Surface source)
		{
			Blit(source, Point.Empty);
		}

		public void Blit(Surface source, Point destination)
		{
			Size size = source.Size;
			Sdl.SDL_Rect sourceRect = new Sdl.SDL_Rect(0, 0, (short)size.Width, (short)size.Height);
			Sdl.SDL_Rect destinationRect = new Sdl.SDL_Rect((short)destination.X, (short)destination.Y, 0, 0);
			Sdl.SDL_BlitSurface(source.Handle, ref sourceRect, Handle, ref destinationRect);
			// 使い捨ての面が転送中にファイナライズされないようにする
			GC.KeepAlive(source);
		}

		public Surface CreateScaledSurface(double zoom)
		{
			return new Surface(SdlGfx.zoomSurface(Handle, zoom, zoom, SdlGfx.SMOOTHING_ON));
		}

		public void Draw(Line line, Color color, bool antiAlias, bool fill)
		{
			if (antiAlias)
			{
				SdlGfx.aalineRGBA(Handle, (short)line.Start.X, (short)line.Start.Y, (short)line.End.X, (short)line.End.Y, color.R, color.G, color.B, color.A);
			}
			else
			{
				SdlGfx.lineRGBA(Handle, (short)line.Start.X, (short)line.Start.Y, (short)line.End.X, (short)line.End.Y, color.R, color.G, color.B, color.A);
			}
		}

		/// <param name="copyPixels">true なら絵を写し、false なら同じ大きさの空の面を作ります。</param>
		public Surface Clone(bool copyPixels)
		{
			Surface clone = new Surface(Size);
			if (copyPixels)
			{
				clone.Blit(this);
			}
			return clone;
		}

		/// <summary>
		/// 画面の面をウィンドウに表示します。
		/// </summary>
		public void Update()
		{
			Sdl.SDL_Flip(Handle);
		}

		public void Close()
		{
			if (Handle != IntPtr.Zero)
			{
				Sdl.SDL_FreeSurface(Handle);
				GC.RemoveMemoryPressure(bytes);
				Handle = IntPtr.Zero;
			}
			GC.SuppressFinalize(this);
		}

		private void SetAlpha()
		{
			Sdl.SDL_SetAlpha(Handle, alphaBlending ? Sdl.SDL_SRCALPHA : 0, alpha);
		}
	}

	/// <summary>
	/// SDL_ttf のフォントです。
	/// </summary>
	public class Font
	{
		private IntPtr handle;

		static Font()
		{
			SdlTtf.TTF_Init();
		}

		/// <param name="file">フォントファイル。Windows 形式の区切り (\) も読めます。</param>
		public Font(string file, int pointSize)
		{
			handle = Video.Check(SdlTtf.TTF_OpenFont(file.Replace('\\', '/'), pointSize));
		}

		public int Height
		{
			get { return SdlTtf.TTF_FontHeight(handle); }
		}

		/// <summary>
		/// 文字列を描いた面を作ります。空の文字列は大きさ0の面になります。
		/// </summary>
		public Surface Render(string text, Color color)
		{
			if (text.Length == 0)
			{
				return new Surface(Size.Empty);
			}
			return new Surface(SdlTtf.TTF_RenderUNICODE_Blended(handle, text, new Sdl.SDL_Color(color.R, color.G, color.B)));
		}
	}
}

namespace SdlDotNet.Graphics.Primitives
{
	public struct Line
	{
		internal readonly Point Start;
		internal readonly Point End;

		public Line(Point start, Point end)
		{
			Start = start;
			End = end;
		}
	}
}
