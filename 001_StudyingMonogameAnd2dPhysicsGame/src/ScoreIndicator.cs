/*
 * An on-screen score whose stored value is clamped to 0–999999. The displayed number rolls toward
 * the stored one, and it is drawn as zero-padded text into Global.FixedGeometry at the indicator's
 * Location.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace vector_survive
{
	class ScoreIndicator : ExistingObject
	{
		const int DIGITS = 6;

		/// <summary>
		/// 10^6 - 1 = 999999, the largest value that fits in DIGITS digits.
		/// </summary>
		readonly int MAX = (int)Math.Pow(10, DIGITS) - 1;

		int _score;
		public int Score
		{
			get { return _score; }
			set
			{
				_score = value;
				if(_score < 0) _score = 0;
				else if(MAX < _score) _score = MAX;
			}
		}
		int displayScore;

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);
			// Each update closes a tenth of the gap, but always at least 1. A gap of 1000 moves by
			// 100, then by 90, and so on. A gap of 5 gives 0.5, which becomes 1. The int cast
			// truncates toward zero.
			double d = (Score - displayScore) / 10.0;
			if(Math.Abs(d) < 1) d = Math.Sign(d);
			displayScore += (int)d;
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);
			Geometry stringGeometry = Font.GetStringGeometry(
				string.Format("score {0:D" + DIGITS + "}", displayScore),
				System.Drawing.Color.White, 16, 0.5f,
				Font.HorizontalPosition.Center, Font.VerticalPosition.Top);

			Global.FixedGeometry.Add(stringGeometry, Location);
		}
	}
}
