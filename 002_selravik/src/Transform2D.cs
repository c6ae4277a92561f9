/*
 * Builds 2D affine transforms as 3x3 homogeneous matrices that start as the identity. Rotate,
 * Translate and Scale each build a one-step matrix and pass it to Append, which returns a new
 * instance and leaves the receiver unchanged. Because of this, calls chain and each appended step
 * acts after the earlier ones. Apply maps a point through the result.
 */
using System;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 2次元アフィン変換クラスです。
	/// </summary>
	public class Transform2D
	{
		/// <summary>
		/// 行列の次元数を示す定数です。
		/// </summary>
		private const int DIMENSION = 3;

		public double[,] Matrix { get; private set; }

		public Transform2D()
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

		public Transform2D Rotate(float angle)
		{
			double sin = Math.Sin(angle);
			double cos = Math.Cos(angle);

			Transform2D rotation = new Transform2D();
			rotation.Matrix[0, 0] = cos;
			rotation.Matrix[0, 1] = -sin;
			rotation.Matrix[1, 0] = sin;
			rotation.Matrix[1, 1] = cos;

			return Append(rotation);
		}

		public Transform2D RotateDeg(float angleDeg)
		{
			return Rotate(UtilityMethods.ToRadian(angleDeg));
		}

		public Transform2D Translate(float x, float y)
		{
			Transform2D translation = new Transform2D();
			translation.Matrix[0, 2] = x;
			translation.Matrix[1, 2] = y;

			return this.Append(translation);
		}

		public Transform2D Translate(Point2D amount)
		{
			return this.Translate(amount.X, amount.Y);
		}

		public Transform2D Scale(float x, float y)
		{
			Transform2D scaling = new Transform2D();
			scaling.Matrix[0, 0] = x;
			scaling.Matrix[1, 1] = y;

			return Append(scaling);
		}

		public Transform2D Scale(float ratio)
		{
			return this.Scale(ratio, ratio);
		}

		/// <summary>
		/// Computes transform × this, so the appended step acts last; for example, Scale(2) then
		/// Translate(1, 0) maps (1, 0) first to (2, 0) and then to (3, 0).
		/// </summary>
		public Transform2D Append(Transform2D transform)
		{
			Transform2D transformed = new Transform2D();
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

		public Point2D Apply(Point2D pt)
		{
			// The point gets a homogeneous 1 so that the third column adds the translation; the
			// third result component is dropped.
			float[] point = { pt.X, pt.Y, 1.0f };
			float[] result = new float[DIMENSION];
			for (int r = 0; r < DIMENSION; r++)
			{
				result[r] = 0.0f;
				for (int i = 0; i < DIMENSION; i++)
				{
					result[r] += (float) (Matrix[r, i] * point[i]);
				}
			}

			return new Point2D(result[0], result[1]);
		}
	}
}
