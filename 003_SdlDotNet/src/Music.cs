using System;
using System.IO;

using SdlDotNet.Audio;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// 音楽を実装します。
	/// <see cref="Sound"/>が効果音単位なのに対しこちらは楽曲単位です。
	/// </summary>
	public class Music : IDisposable
	{
		private global::SdlDotNet.Audio.Sound sound;
		private Channel channel;

		/// <param name="data">OGG formatted binary data</param>
		public Music(byte[] data)
		{
			sound = new global::SdlDotNet.Audio.Sound(data);
		}

		/// <param name="file">OGG format file</param>
		public Music(string file)
		{
			sound = new global::SdlDotNet.Audio.Sound(file);
		}

		/// <param name="stream">OGG formatted <see cref="Stream"/> data</param>
		public Music(Stream stream)
		{
			// Stream.Length needs a seekable stream. ReadBytes starts at the current position, so
			// a stream not at 0 yields fewer bytes.
			byte[] data = new BinaryReader(stream).ReadBytes((int)stream.Length);
			sound = new global::SdlDotNet.Audio.Sound(data);
		}

		/// <summary>
		/// 音楽の再生音量を取得または設定する。
		/// この設定はすぐに反映されないことがあり、<see cref="Music.Play"/>で使われる。
		/// 既定は SDL_mixer の最大音量 128。
		/// </summary>
		public int Volume
		{
			// The channel may have been handed to another sound meanwhile, so the stored volume is
			// pushed back before it is read.
			get { if (channel != null) { if (channel.Volume != _volume) { channel.Volume = _volume; } return channel.Volume; } return _volume; }
			set { if (channel != null) { channel.Volume = value; } _volume = value; }
		}
		private int _volume = 128;

		/// <summary>
		/// 音楽が再生中かどうかを取得する。
		/// </summary>
		public bool IsPlaying
		{
			// The sound comparison is needed because Core.FreeChannel can give this channel to
			// another sound after this one stops.
			get { return channel != null && channel.Sound == sound && channel.IsPlaying(); }
		}

		/// <summary>
		/// 音楽の再生を開始する。
		/// </summary>
		/// <param name="loop">無限ループ再生するかどうか。</param>
		public void Play(bool loop)
		{
			// Does nothing while already playing, so calling it every frame does not restart the
			// track.
			if (!IsPlaying)
			{
				channel = Core.FreeChannel;
				// Volume is applied before playback starts.
				channel.Volume = Volume;
				channel.Play(sound, loop);
			}
		}

		/// <summary>
		/// 音楽の再生を終了する。
		/// </summary>
		public void Stop()
		{
			if (IsPlaying)
			{
				channel.Stop();
			}
		}

		/// <summary>
		/// 音楽がとっているリソースを解放する。
		/// </summary>
		public void Dispose()
		{
			// Stops first so that no channel keeps playing the disposed sound.
			Stop();
			sound.Dispose();
		}
	}
}
