/*
 * Holds constants for world and UI sizes, the saved ranking, two shared geometries that rendering
 * code adds to, and background music. Every track starts playing at zero volume, and BgmSwitch
 * changes tracks by setting volumes, so each track keeps playing in the background.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace vector_survive
{
	static class Global
	{
		/// <summary>
		/// Side length of the world; GameState starts the player at its center.
		/// </summary>
		public const float WORLD_SIZE = 2048;


		public const float MENU_SIZE = 8;
		public const float MENU_PADDING = 48;

		public const float MESSAGE_SIZE = 8;
		public const float MESSAGE_MARGIN = 24;

		public const float CAPTION_SIZE = 16;
		public const float CAPTION_GAP = 2;

		private static Music[] Bgm;

		/// <summary>
		/// Volume for each track by index: 48 for track 0 and 64 for track 1.
		/// </summary>
		private static readonly int[] VOLUMES = new int[] { 48, 64 };

		static Global()
		{
			WorldGeometry = new Geometry();
			FixedGeometry = new Geometry();

			Ranking = new Ranking();

			Bgm = new Music[]
			{
				new VelvaLin.GameFramework.SdlDotNet.Music(Properties.Resources.Bgm1),
				new VelvaLin.GameFramework.SdlDotNet.Music(Properties.Resources.Bgm2),
			};

			// BGM 再生
			for (int i = 0; i < Global.Bgm.Length; i++)
			{
				Global.Bgm[i].Volume = 0;
				Global.Bgm[i].Play(true);
			}
		}

		/// <summary>
		/// ランキングを取得または設定します。
		/// </summary>
		public static Ranking Ranking
		{
			get;
			set;
		}

		/// <summary>
		/// ワールド座標系に固定されたジオメトリです。
		/// </summary>
		public static Geometry WorldGeometry
		{
			get;
			private set;
		}

		/// <summary>
		/// スクリーン座標系に固定されたジオメトリです。
		/// </summary>
		public static Geometry FixedGeometry
		{
			get;
			private set;
		}

		/// <summary>
		/// Bgm を切り替えます。
		/// </summary>
		public static void BgmSwitch(int index)
		{
			for (int i = 0; i < Global.Bgm.Length; i++)
			{
				// An index outside the track range mutes every track.
				Global.Bgm[i].Volume = i == index ? VOLUMES[i] : 0;
			}
		}
	}
}
