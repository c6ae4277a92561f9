namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 3次元の座標を表す構造体です。
	/// </summary>
	public struct Point3D
	{
		/// <summary>
		/// 指定した座標でPoint3D構造体を初期化します。
		/// </summary>
		public Point3D(float x, float y, float z)
			: this()
		{
			// Setting auto-properties inside a struct constructor needs the ": this()" call above,
			// which assigns the backing fields first.
			this.X = x;
			this.Y = y;
			this.Z = z;
		}// func

		public float X { get; set; }

		public float Y { get; set; }

		public float Z { get; set; }
	}// struct
}// namespace
