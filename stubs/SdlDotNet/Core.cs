// SdlDotNet の代替です (stubs/)。SdlDotNet はどのレジストリにも無いため、呼ばれる部分だけを Tao.Sdl の SDL 1.2 で実装しています。
using System;
using SdlDotNet.Input;
using Tao.Sdl;

namespace SdlDotNet.Core
{
	/// <summary>
	/// TickEventArgs here carries no data, unlike SdlDotNet's, which reports the frame rate and the
	/// time elapsed since the last tick.
	/// </summary>
	public class TickEventArgs : EventArgs { }

	public class QuitEventArgs : EventArgs { }

	public class ActiveEventArgs : EventArgs
	{
		public ActiveEventArgs(bool gainedFocus, Focus state)
		{
			GainedFocus = gainedFocus;
			State = state;
		}

		public bool GainedFocus { get; private set; }

		public Focus State { get; private set; }
	}

	/// <summary>
	/// SDL のイベントを取り出して通知し、目標フレームレートで Tick を発生させます。
	/// </summary>
	public static class Events
	{
		private static bool running;

		static Events()
		{
			if (Sdl.SDL_Init(Sdl.SDL_INIT_VIDEO) != 0)
			{
				throw new InvalidOperationException(Sdl.SDL_GetError());
			}
			TargetFps = 60;
		}

		public static event EventHandler<TickEventArgs> Tick;
		public static event EventHandler<ActiveEventArgs> AppActive;
		public static event EventHandler<QuitEventArgs> Quit;
		public static event EventHandler<KeyboardEventArgs> KeyboardDown;
		public static event EventHandler<KeyboardEventArgs> KeyboardUp;
		public static event EventHandler<MouseButtonEventArgs> MouseButtonDown;
		public static event EventHandler<MouseButtonEventArgs> MouseButtonUp;

		public static int TargetFps { get; set; }

		/// <summary>
		/// 直前の1秒間に発生した Tick の回数です。
		/// </summary>
		public static int Fps { get; private set; }

		/// <summary>
		/// Close() されるまでイベントを処理し続けます。
		/// </summary>
		public static void Run()
		{
			running = true;
			int frames = 0;
			int second = Sdl.SDL_GetTicks();
			double next = second;
			while (running)
			{
				Sdl.SDL_Event e;
				while (running && Sdl.SDL_PollEvent(out e) != 0)
				{
					Dispatch(e);
				}

				int now = Sdl.SDL_GetTicks();
				if (second + 1000 <= now)
				{
					Fps = frames;
					frames = 0;
					second += 1000;
				}
				if (!running || now < next)
				{
					Sdl.SDL_Delay(1);
					continue;
				}
				next = Math.Max(next + 1000.0 / TargetFps, now);
				frames++;
				Raise(Tick, new TickEventArgs());
			}
		}

		public static void Close()
		{
			running = false;
		}

		/// <summary>
		/// 代替では Close() と同じくループを終えます。SDL はプロセスの終了とともに閉じます。
		/// </summary>
		public static void QuitApplication()
		{
			Close();
		}

		private static void Dispatch(Sdl.SDL_Event e)
		{
			switch (e.type)
			{
				case Sdl.SDL_ACTIVEEVENT:
					Raise(AppActive, new ActiveEventArgs(e.active.gain != 0, (Focus)e.active.state));
					break;
				case Sdl.SDL_KEYDOWN:
					Raise(KeyboardDown, new KeyboardEventArgs((Key)e.key.keysym.sym));
					break;
				case Sdl.SDL_KEYUP:
					Raise(KeyboardUp, new KeyboardEventArgs((Key)e.key.keysym.sym));
					break;
				case Sdl.SDL_MOUSEBUTTONDOWN:
					Raise(MouseButtonDown, new MouseButtonEventArgs((MouseButton)e.button.button));
					break;
				case Sdl.SDL_MOUSEBUTTONUP:
					Raise(MouseButtonUp, new MouseButtonEventArgs((MouseButton)e.button.button));
					break;
				case Sdl.SDL_QUIT:
					Raise(Quit, new QuitEventArgs());
					break;
			}
		}

		private static void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
		{
			if (handler != null)
			{
				handler(null, e);
			}
		}
	}
}
