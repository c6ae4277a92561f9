/*
 * Hands out an idle SDL mixer channel, reusing the first one in the list that is not playing, and
 * otherwise adds a new channel and raises the mixer's allocated channel count to match.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using SdlDotNet.Audio;
using SdlDotNet.Graphics;
using SdlDotNet.Input;

namespace VelvaLin.GameFramework.SdlDotNet
{
	internal static class Core
	{
		private static List<Channel> channels = new List<Channel>();

		public static Channel FreeChannel
		{
			get
			{
				int i = 0;
				for (; i < channels.Count; i++)
				{
					if (!channels[i].IsPlaying())
					{
						break;
					}
				}

				// When the loop runs to the end, no channel is idle, so i equals the new channel's
				// index.
				if (i == channels.Count)
				{
					channels.Add(new Channel(i));
					Mixer.ChannelsAllocated = channels.Count;
				}

				return channels[i];
			}
		}
	}
}
