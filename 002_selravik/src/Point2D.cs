using System.Drawing;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 2次元の座標を表す構造体です。
	/// </summary>
	public struct Point2D
	{
		/// <summary>
		/// 指定した座標でPoint2D構造体を初期化します。
		/// </summary>
		public Point2D(float x, float y)
			: this()
		{
			// Setting auto-properties inside a struct constructor needs the ": this()" call above,
			// which assigns the backing fields first.
			this.X = x;
			this.Y = y;
		}// func

		/// <summary>
		/// X座標を取得または設定します。
		/// </summary>
		public float X { get; set; }

		/// <summary>
		/// Y座標を取得または設定します。
		/// </summary>
		public float Y { get; set; }

		public static Point2D operator +(Point2D a, Point2D b)
		{
			return new Point2D(a.X + b.X, a.Y + b.Y);
		}// func

		public static Point2D operator -(Point2D a, Point2D b)
		{
			return new Point2D(a.X - b.X, a.Y - b.Y);
		}// func

		/// <summary>
		/// Both directions copy the float values unchanged. Only the conversion into Point2D needs
		/// a cast.
		/// </summary>
		public static explicit operator Point2D(PointF point)
		{
			return new Point2D(point.X, point.Y);
		}// func

		public static implicit operator PointF(Point2D point)
		{
			return new PointF(point.X, point.Y);
		}// func
	}// struct
}// namespace
