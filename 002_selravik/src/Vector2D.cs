using System;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 2次元のベクトルを表す構造体です。
	/// </summary>
	public struct Vector2D
	{
		/// <summary>
		/// X成分です。
		/// </summary>
		private float x;

		/// <summary>
		/// Y成分です。
		/// </summary>
		private float y;

		/// <summary>
		/// 向き(弧度法、+X方向が0)と長さからベクトルを作成します。
		/// </summary>
		public static Vector2D FromDirection(float direction, float length)
		{
			// For example, direction π/2 and length 3 give roughly (0, 3). Float rounding leaves x
			// tiny rather than exactly 0.
			return FromPoint((float) (Math.Cos(direction) * length), (float) (Math.Sin(direction) * length));
		}// func

		/// <summary>
		/// 成分からベクトルを作成します。
		/// </summary>
		public static Vector2D FromPoint(float x, float y)
		{
			Vector2D vector = new Vector2D();
			vector.x = x;
			vector.y = y;
			return vector;
		}// func

		/// <summary>
		/// ベクトルの向きを取得または設定します。設定しても長さは変わりません。
		/// </summary>
		public float Direction
		{
			// Atan2 returns a value in -π..π. The zero vector gives 0.
			get { return (float) Math.Atan2(this.y, this.x); }
			// Rebuilt from the current length, so a zero vector stays zero whatever direction is
			// set.
			set { this = FromDirection(value, this.Length); }
		}// prop

		/// <summary>
		/// ベクトルの長さを取得します。
		/// </summary>
		public float Length
		{
			get { return (float) Math.Sqrt(this.x * this.x + this.y * this.y); }
		}// prop

		public static Vector2D operator +(Vector2D a, Vector2D b)
		{
			return FromPoint(a.x + b.x, a.y + b.y);
		}// func

		public static Vector2D operator *(Vector2D vector, float ratio)
		{
			return FromPoint(vector.x * ratio, vector.y * ratio);
		}// func

		/// <summary>
		/// Converting to a point is implicit. The reverse needs an explicit cast.
		/// </summary>
		public static implicit operator Point2D(Vector2D vector)
		{
			return new Point2D(vector.x, vector.y);
		}// func

		public static explicit operator Vector2D(Point2D point)
		{
			return FromPoint(point.X, point.Y);
		}// func
	}// struct
}// namespace
