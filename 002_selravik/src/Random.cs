using System;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// ランダムな数を作成する機能を提供します。このクラスは静的です。
	/// </summary>
	public static class Random
	{
		/// <summary>
		/// 乱数を生成するために使用される、実際の乱数を生成するインスタンスを取得または設定します。
		/// </summary>
		private static System.Random random;

		/// <summary>
		/// Velvalin.GameFramework.Randomクラスのメソッドを使えるようにします。
		/// </summary>
		static Random()
		{
			// One time-seeded instance serves every caller. System.Random instance members are not
			// guaranteed thread-safe, so concurrent callers need their own locking.
			random = new System.Random();
		}

		/// <summary>
		/// 0以上Int32.MaxValue未満の乱数を生成します。
		/// </summary>
		/// <returns>0以上Int32.MaxValue未満の整数です。</returns>
		public static int Get()
		{
			return random.Next();
		}// func

		/// <summary>
		/// 0以上maxValue未満の乱数を生成します。
		/// </summary>
		/// <param name="maxValue">返される乱数の包括的上限 (排他的) です。maxValue は下限値以上でなければならず、0 以上でなければなりません。</param>
		/// <returns>0以上maxValue未満の整数です。</returns>
		public static int Get(int maxValue)
		{
			// A negative maxValue throws ArgumentOutOfRangeException, and 0 returns 0.
			return random.Next(maxValue);
		}// func

		/// <summary>
		/// minValue 以上 maxValue 未満の乱数を生成します。
		/// </summary>
		/// <param name="minValue">返される乱数の包括的下限です。</param>
		/// <param name="maxValue">返される乱数の包括的上限 (排他的) です。maxValue は minValue 以上でなければなりません。 </param>
		/// <returns>minValue 以上 maxValue 未満の整数です。</returns>
		public static int Get(int minValue, int maxValue)
		{
			// minValue greater than maxValue throws ArgumentOutOfRangeException, and equal bounds
			// return minValue.
			return random.Next(minValue, maxValue);
		}// func

		public static double GetDouble()
		{
			// Returns a value in [0.0, 1.0), never 1.0.
			return random.NextDouble();
		}
	}// class
}// namespace
