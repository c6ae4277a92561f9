/*
 * Saves and restores the ranking: Prepare copies Global.Ranking into the serialized field, and
 * Restore writes it back.
 */
using System;

using VelvaLin.GameFramework;

namespace vector_survive
{
	[Serializable()]
	class SaveData : VelvaLin.GameFramework.SaveData<SaveData>
	{
		private Ranking ranking;

		protected override void Prepare()
		{
			this.ranking = Global.Ranking;
		}

		protected override void Restore()
		{
			Global.Ranking = this.ranking;
		}
	}
}
