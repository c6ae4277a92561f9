/*
 * A ten-entry high-score table, pre-filled with empty zero-score records. Ranks are 1-based.
 * Setting a rank inserts a record there and pushes the rest down, dropping the old tenth entry, so
 * the count stays at LENGTH. GetPosition finds where a score would enter.
 */
using System;
using System.Collections.Generic;

namespace vector_survive
{
	[Serializable]
	class Ranking : IEnumerable<RankingRecord>
	{
		public const int LENGTH = 10;
		public const int NAME_MAX_LENGTH = 8;

		List<RankingRecord> list;

		public Ranking()
		{
			this.list = new List<RankingRecord>();
			
			for(int i = 0; i < LENGTH; ++i)
			{
				this.list.Add(new RankingRecord("", 0));
			}
		}

		public RankingRecord this[int rank]
		{
			get { return list[rank - 1]; }
			// For example, setting rank 3 moves old ranks 3 to 9 down to 4 to 10 and discards the
			// old rank 10.
			set
			{
				list.Insert(rank - 1, value);
				list.RemoveAt(LENGTH);
			}
		}

		public int GetPosition(int score)
		{
			for(int i = 0; i < list.Count; i++)
			{
				// The score must be strictly greater, so a tie ranks below the existing record.
				// With scores 500, 300, 0, …, a score of 300 returns 3. It returns 0 when no slot
				// qualifies.
				if(list[i].Score < score) return i + 1;
			}
			return 0;
		}

		public static string GetRankString(int rank)
		{
			string rankStr = rank.ToString();
			// The suffix depends only on the last digit, so 2 gives "2nd" and 10 gives "10th".
			switch(rank % 10)
			{
				case 1: rankStr += "st"; break;
				case 2: rankStr += "nd"; break;
				case 3: rankStr += "rd"; break;
				default: rankStr += "th"; break;
			}
			return rankStr;
		}

		#region インターフェイスの実装

		public IEnumerator<RankingRecord> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		#endregion
	}
}
