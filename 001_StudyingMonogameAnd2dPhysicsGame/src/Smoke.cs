/*
 * Short-lived exhaust puff with a random lifetime of 20–40, a random gray shade and a random spin.
 * Each update rebuilds its drawn shape from the unscaled original, scaled by 1 - LifeRate.
 */
using System;
using System.Drawing;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using Random = VelvaLin.GameFramework.Random;

namespace vector_survive
{
	class Smoke : Effect
	{
		Geometry originalGeometry;

		public Smoke()
		{
			Lifetime = Random.Get(20, 40);
			byte luminance = (byte)Random.Get(16, 192);
			this.originalGeometry = new Geometry(Random.Get(2, 7), 3, Color.FromArgb(luminance, luminance, luminance));
			DirectionVelocity = (float)(Random.GetDouble() - 0.5);
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			// The shape is scaled from originalGeometry each time rather than from the current
			// Geometry, so the shrink does not compound across frames.
			Geometry = originalGeometry.GetTransformedGeometry(
				new Transform2D().Scale(1 - LifeRate));
		}
	}
}
