// SdlDotNet の代替です (stubs/)。SdlDotNet はどのレジストリにも無いため、呼ばれる部分だけを Tao.Sdl の SDL_mixer で実装しています。
using System;
using Tao.Sdl;

namespace SdlDotNet.Audio
{
	/// <summary>
	/// SDL_mixer のチャンクです。
	/// </summary>
	public class Sound : IDisposable
	{
		internal IntPtr Handle { get; private set; }

		/// <param name="data">OGG などの音声ファイルの中身</param>
		public Sound(byte[] data)
		{
			Mixer.Open();
			Handle = Graphics.Video.Load(data, rw => SdlMixer.Mix_LoadWAV_RW(rw, 1));
		}

		public Sound(string file)
		{
			Mixer.Open();
			Handle = Graphics.Video.Check(SdlMixer.Mix_LoadWAV(file));
		}

		public void Dispose()
		{
			if (Handle != IntPtr.Zero)
			{
				SdlMixer.Mix_FreeChunk(Handle);
				Handle = IntPtr.Zero;
			}
		}
	}

	/// <summary>
	/// SDL_mixer のチャンネルです。
	/// </summary>
	public class Channel
	{
		private int index;

		public Channel(int index)
		{
			this.index = index;
		}

		/// <summary>
		/// 0 から 128 までの音量です。
		/// </summary>
		public int Volume
		{
			get { return SdlMixer.Mix_Volume(index, -1); }
			set { SdlMixer.Mix_Volume(index, value); }
		}

		/// <summary>
		/// 最後にこのチャンネルで再生した音です。
		/// </summary>
		public Sound Sound { get; private set; }

		public bool IsPlaying()
		{
			return SdlMixer.Mix_Playing(index) != 0;
		}

		public void Play(Sound sound)
		{
			Play(sound, false);
		}

		public void Play(Sound sound, bool loop)
		{
			Sound = sound;
			SdlMixer.Mix_PlayChannel(index, sound.Handle, loop ? -1 : 0);
		}

		public void Stop()
		{
			SdlMixer.Mix_HaltChannel(index);
		}
	}

	public static class Mixer
	{
		private static bool opened;

		public static int ChannelsAllocated
		{
			set { SdlMixer.Mix_AllocateChannels(value); }
		}

		/// <summary>
		/// 初めて必要になった時にオーディオを開きます。
		/// </summary>
		internal static void Open()
		{
			if (!opened)
			{
				if (SdlMixer.Mix_OpenAudio(SdlMixer.MIX_DEFAULT_FREQUENCY, (short)SdlMixer.MIX_DEFAULT_FORMAT, SdlMixer.MIX_DEFAULT_CHANNELS, 1024) != 0)
				{
					throw new InvalidOperationException(Sdl.SDL_GetError());
				}
				opened = true;
			}
		}
	}
}
