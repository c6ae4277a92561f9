using System;
using System.IO;

using SdlDotNet.Audio;

namespace VelvaLin.GameFramework.SdlDotNet
{
	/// <summary>
	/// 効果音を実装します。
	/// <see cref="Music"/>が楽曲単位なのに対しこちらは効果音単位です。
	/// </summary>
	public class Sound : IDisposable
	{
		private global::SdlDotNet.Audio.Sound sound;

		/// <param name="data">OGG formatted binary data</param>
		public Sound(byte[] data)
		{
			sound = new global::SdlDotNet.Audio.Sound(data);
		}

		/// <param name="file">OGG format file</param>
		public Sound(string file)
		{
			sound = new global::SdlDotNet.Audio.Sound(file);
		}

		/// <param name="stream">OGG formatted <see cref="Stream"/> data</param>
		public Sound(Stream stream)
		{
			// ReadBytes keeps reading until Length bytes or the end, so streams that return short
			// reads are still read whole. The stream must report Length.
			byte[] data = new BinaryReader(stream).ReadBytes((int)stream.Length);
			sound = new global::SdlDotNet.Audio.Sound(data);
		}

		/// <summary>
		/// 効果音の再生音量を取得または設定する。既定は SDL_mixer の最大音量 128。
		/// </summary>
		public int Volume
		{
			get;
			// 128 is the SDL_mixer maximum, so a Sound that is never given a volume plays at full
			// volume.
			set;
		} = 128;

		/// <summary>
		/// 効果音を再生する。
		/// </summary>
		public void Play()
		{
			// A free channel is taken on every play, and Volume is applied to it before playing.
			Channel channel = Core.FreeChannel;
			channel.Volume = Volume;
			channel.Play(sound);
		}

		public void Dispose()
		{
			sound.Dispose();
		}
	}
}
