/*
 * Builds 3D affine transforms as 4x4 homogeneous matrices starting from the identity. Each
 * rotation, translation or scaling builds a one-step matrix and goes through Append, which returns
 * a new instance rather than changing the receiver. Steps therefore chain, and each acts after
 * those already applied. Apply maps a point through the accumulated matrix.
 */
using System;

namespace VelvaLin.GameFramework
{
	public class Transform3D
	{
		/// <summary>
		/// 行列の次元数を示す定数です。
		/// </summary>
		private const int DIMENSION = 4;

		public double[,] Matrix { get; private set; }

		public Transform3D()
		{
			this.Matrix = new double[DIMENSION, DIMENSION];
			for (int r = 0; r < DIMENSION; r++)
			{
				for (int c = 0; c < DIMENSION; c++)
				{
					this.Matrix[r, c] = (r == c) ? 1 : 0;
				}
			}
		}

		/// <summary>
		/// The angle is in radians and the rotation is in the y-z plane; for example, a quarter
		/// turn maps (0, 1, 0) to about (0, 0, 1).
		/// </summary>
		public Transform3D RotateX(float angle)
		{
			double sin = Math.Sin(angle);
			double cos = Math.Cos(angle);

			Transform3D rotation = new Transform3D();
			rotation.Matrix[1, 1] = cos;
			rotation.Matrix[1, 2] = -sin;
			rotation.Matrix[2, 1] = sin;
			rotation.Matrix[2, 2] = cos;

			return Append(rotation);
		}

		public Transform3D RotateDegX(float angleDeg)
		{
			return RotateX(UtilityMethods.ToRadian(angleDeg));
		}

		/// <summary>
		/// The angle is in radians, and the sines sit at [0,2] and [2,0]; a quarter turn maps (0,
		/// 0, 1) to about (1, 0, 0).
		/// </summary>
		public Transform3D RotateY(float angle)
		{
			double sin = Math.Sin(angle);
			double cos = Math.Cos(angle);

			Transform3D rotation = new Transform3D();
			rotation.Matrix[2, 2] = cos;
			rotation.Matrix[2, 0] = -sin;
			rotation.Matrix[0, 2] = sin;
			rotation.Matrix[0, 0] = cos;

			return Append(rotation);
		}

		public Transform3D RotateDegY(float angleDeg)
		{
			return RotateY(UtilityMethods.ToRadian(angleDeg));
		}

		/// <summary>
		/// The angle is in radians, in the x-y plane like Transform2D.Rotate: RotateDegZ(90) maps
		/// (1, 0, 0) to about (0, 1, 0), not exactly, because the angle passes through float.
		/// </summary>
		public Transform3D RotateZ(float angle)
		{
			double sin = Math.Sin(angle);
			double cos = Math.Cos(angle);

			Transform3D rotation = new Transform3D();
			rotation.Matrix[0, 0] = cos;
			rotation.Matrix[0, 1] = -sin;
			rotation.Matrix[1, 0] = sin;
			rotation.Matrix[1, 1] = cos;

			return Append(rotation);
		}

		public Transform3D RotateDegZ(float angleDeg)
		{
			return RotateZ(UtilityMethods.ToRadian(angleDeg));
		}

		public Transform3D Translate(float x, float y, float z)
		{
			Transform3D translation = new Transform3D();
			translation.Matrix[0, 3] = x;
			translation.Matrix[1, 3] = y;
			translation.Matrix[2, 3] = z;

			return Append(translation);
		}

		public Transform3D Translate(Point3D amount)
		{
			return Translate(amount.X, amount.Y, amount.Z);
		}

		public Transform3D Scale(float x, float y, float z)
		{
			Transform3D scaling = new Transform3D();
			scaling.Matrix[0, 0] = x;
			scaling.Matrix[1, 1] = y;
			scaling.Matrix[2, 2] = z;

			return Append(scaling);
		}

		public Transform3D Scale(float ratio)
		{
			return Scale(ratio, ratio, ratio);
		}

		/// <summary>
		/// Computes transform × this, so the argument's step is applied after everything already in
		/// this matrix.
		/// </summary>
		public Transform3D Append(Transform3D transform)
		{
			Transform3D transformed = new Transform3D();
			for (int r = 0; r < DIMENSION; r++)
			{
				for (int c = 0; c < DIMENSION; c++)
				{
					transformed.Matrix[r, c] = 0;
					for (int i = 0; i < DIMENSION; i++)
					{
						transformed.Matrix[r, c] += transform.Matrix[r, i] * this.Matrix[i, c];
					}
				}
			}

			return transformed;
		}

		public Point3D Apply(Point3D pt)
		{
			// The trailing 1 lets column 3 add the translation; the fourth result component is
			// discarded.
			float[] point = { pt.X, pt.Y, pt.Z, 1.0f };
			float[] result = new float[DIMENSION];
			for (int r = 0; r < DIMENSION; r++)
			{
				result[r] = 0.0f;
				for (int i = 0; i < DIMENSION; i++)
				{
					result[r] += (float) (Matrix[r, i] * point[i]);
				}
			}

			return new Point3D(result[0], result[1], result[2]);
		}
	}
}
