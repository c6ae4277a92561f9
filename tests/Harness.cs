/*
 * Points SDL at dummy video and audio drivers and sets a windir path, then lets tests queue
 * synthetic SDL input and read back the window surface. The static constructor runs before the
 * first use of any member, so calling the empty Setup is enough to apply the environment.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using SdlDotNet.Input;
using Tao.Sdl;
using VelvaLin.GameFramework.SdlDotNet;

namespace VectorSurvive.Tests
{
	/// <summary>
	/// SDL のダミードライバと windir を設定し、キー入力を SDL イベントとして送ります。
	/// </summary>
	static class Harness
	{
		static Harness()
		{
			Environment.SetEnvironmentVariable("SDL_VIDEODRIVER", "dummy");
			Environment.SetEnvironmentVariable("SDL_AUDIODRIVER", "dummy");
			string dir = Path.GetDirectoryName(typeof(Harness).Assembly.Location);
			// Walks up from the test assembly's folder to the nearest ancestor holding
			// stubs/windir; if none has it, GetDirectoryName returns null and Path.Combine throws.
			while (!Directory.Exists(Path.Combine(dir, "stubs", "windir")))
			{
				dir = Path.GetDirectoryName(dir);
			}
			Environment.SetEnvironmentVariable("windir", Path.Combine(dir, "stubs", "windir"));
		}

		/// <summary>
		/// 環境を整えます。静的な Game に触れる前に呼びます。
		/// </summary>
		public static void Setup()
		{
		}

		public static void Push(Key key, bool down)
		{
			Sdl.SDL_Event e = new Sdl.SDL_Event();
			e.type = e.key.type = (byte)(down ? Sdl.SDL_KEYDOWN : Sdl.SDL_KEYUP);
			e.key.keysym.sym = (int)key;
			Sdl.SDL_PushEvent(out e);
		}

		public static void Push(MouseButton button, bool down)
		{
			Sdl.SDL_Event e = new Sdl.SDL_Event();
			e.type = e.button.type = (byte)(down ? Sdl.SDL_MOUSEBUTTONDOWN : Sdl.SDL_MOUSEBUTTONUP);
			e.button.button = (byte)button;
			Sdl.SDL_PushEvent(out e);
		}

		public static void Press(Key key, uint frame)
		{
			Game.ReserveProcess(frame, () => Push(key, true));
			// The release is queued two frames after the press.
			Game.ReserveProcess(frame + 2, () => Push(key, false));
		}

		/// <summary>
		/// ウィンドウの面の画素 (0xRRGGBB) です。
		/// </summary>
		public static int Pixel(int x, int y)
		{
			IntPtr screen = Sdl.SDL_GetVideoSurface();
			// Reads pitch and pixels from SDL 1.2's SDL_Surface; flags, the format pointer, width
			// and height come before them, so the offsets depend on IntPtr.Size.
			int pitch = Marshal.ReadInt16(screen, 2 * IntPtr.Size + 8);
			IntPtr pixels = Marshal.ReadIntPtr(screen, 3 * IntPtr.Size + 8);
			// Assumes 4 bytes per pixel.
			return Marshal.ReadInt32(pixels, y * pitch + x * 4) & 0xFFFFFF;
		}

		[DllImport("libSDL-1.2.so.0")]
		private static extern void SDL_WM_GetCaption(out IntPtr title, out IntPtr icon);

		/// <summary>
		/// SDL のウィンドウのタイトルです。(Tao.Sdl の版は SDL の文字列を解放してしまうため使いません。)
		/// </summary>
		public static string Caption()
		{
			IntPtr title, icon;
			SDL_WM_GetCaption(out title, out icon);
			// The string is copied into managed memory and the pointer is left to SDL.
			return Marshal.PtrToStringAnsi(title);
		}

		public static int LitPixels(int width, int height)
		{
			int count = 0;
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					// Any non-zero colour counts as lit.
					count += Pixel(x, y) != 0 ? 1 : 0;
				}
			}
			return count;
		}
	}
}
