using System;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// ユーティリティメソッドを集約した静的クラスです。
	/// </summary>
	internal static class UtilityMethods
	{
		/// <summary>
		/// 度数法での角度を弧度法での角度に変換します。
		/// </summary>
		/// <param name="degree">度数法での角度です。</param>
		/// <returns>変換後の弧度法での角度です。</returns>
		internal static float ToRadian(float degree)
		{
			// The math is done in double, then narrowed to float; for example, 180 gives about
			// 3.1415927f.
			return (float) (degree * Math.PI / 180);
		}

		/// <summary>
		/// 弧度法での角度を度数法での角度に変換します。
		/// </summary>
		/// <param name="radian">弧度法での角度です。</param>
		/// <returns>変換後の度数法での角度です。</returns>
		internal static float ToDegree(float radian)
		{
			// For example, Math.PI as a float input gives about 180f.
			return (float) (radian * 180 / Math.PI);
		}
	}
}
