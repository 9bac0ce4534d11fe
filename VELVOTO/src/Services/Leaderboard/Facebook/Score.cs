using System;

using UnityEngine.SocialPlatforms;

using Parse;

namespace Services.Leaderboard.Facebook
{
	/// <summary>
	/// One board row: the time in thousandths of a second, its rank, and whether a booster was
	/// used ("booster" stored as 1).
	/// </summary>
	public class Score : IScore
	{
		public Score()
		{

		}

		public Score(ParseObject row, int rank)
		{
			value = row.Get<long>("score");
			IsBoosterUsed = row.Get<int>("booster") == 1;
			this.rank = rank;
		}

		/// <summary>
		/// Each access builds a new score with no time and no rank.
		/// </summary>
		public static Score Empty {
			get
			{
				return new Score();
			}
		}

		public void SetRank(int rank)
		{
			this.rank = rank;
		}

		#region IScore implementation
		public long value {
			get;
			set;
		}

		/// <summary>
		/// Minutes, seconds and milliseconds, as the level info panel shows the best time.
		/// </summary>
		public string formattedValue {
			get
			{
				TimeSpan time = TimeSpan.FromMilliseconds(value);
				return String.Format("{0:D2}:{1:D2}:{2:D3}", time.Minutes, time.Seconds, time.Milliseconds);
			}
		}

		public int rank {
			get;
			private set;
		}
		#endregion

		public bool IsBoosterUsed {
			get;
			private set;
		}
	}
}
