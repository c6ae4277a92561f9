/*
 * Checks that every shipped shape resource parses into valid coloured geometry, that "t" transform
 * lines act on the vertices listed before them, and that the font places string geometry according
 * to its alignment.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using vector_survive;
using vector_survive.Properties;
using Xunit;
using Font = vector_survive.Font;

namespace VectorSurvive.Tests
{
	public class GeometryFontTests
	{
		[Fact]
		public void ShippedShapesParseIntoColouredSegments()
		{
			// Every string-typed property on the resources class counts as a shape, public or not,
			// so adding any string resource changes the expected count.
			PropertyInfo[] shapes = typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
				.Where(p => p.PropertyType == typeof(string)).ToArray();
			Assert.Equal(54, shapes.Length);
			foreach (PropertyInfo shape in shapes)
			{
				Geometry geometry = new Geometry((string)shape.GetValue(null));
				Assert.NotEmpty(geometry.Segments);
				Assert.All(geometry.Segments, s =>
				{
					Assert.InRange(s.Index2, 0, geometry.Vertices.Count - 1);
					Assert.NotEqual(Color.Black.ToArgb(), s.Color.ToArgb());
				});
			}

			// "t s 12" で大きさが決まり、機首は +X を向く
			Geometry player = new Geometry(Resources.PlayerAircraft);
			Assert.Equal(12, player.Vertices.Max(v => v.X), 3);
		}

		[Fact]
		public void TransformLinesApplyToTheVerticesBeforeThem()
		{
			// Trace: v0=(1,0) turns 90° to (0,1) before v1=(1,0) is added; translating by (1,2)
			// gives (1,3),(2,2), scaling by (2,3) gives (2,9),(4,6), and a half-turn gives
			// (-2,-9),(-4,-6).
			Geometry geometry = new Geometry("c 1 2 3\nv 1 0\nt rd 90\nv 1 0\ns 0 1\nt t 1 2\nt s 2 3\nt rr 3.14159265");
			Assert.Equal(new[] { -2f, -9, -4, -6 }, geometry.Vertices.SelectMany(v => new[] { (float)Math.Round(v.X, 3), (float)Math.Round(v.Y, 3) }));
			Assert.Equal(Color.FromArgb(1, 2, 3), geometry.Segments.Single().Color);
		}

		[Fact]
		public void StringGeometryIsLaidOutByItsAlignment()
		{
			Func<Font.HorizontalPosition, Font.VerticalPosition, float[]> bounds = (h, v) =>
			{
				Geometry g = Font.GetStringGeometry("ab?", Color.Red, 10, 0.5f, h, v);
				Assert.All(g.Segments, s => Assert.Equal(Color.Red, s.Color));
				return new[] { g.Vertices.Min(p => p.X), g.Vertices.Max(p => p.X), g.Vertices.Min(p => p.Y), g.Vertices.Max(p => p.Y) };
			};

			// 1文字は幅10、文字送りは 10 * 1.5。'?' は字形が無いが場所を取る
			float[] left = bounds(Font.HorizontalPosition.Left, Font.VerticalPosition.Top);
			Assert.InRange(left[0], 0, 5);
			Assert.InRange(left[1], 15, 25);
			Assert.InRange(left[2], 0, 10);
			Assert.InRange(left[3], 0, 10);

			float[] center = bounds(Font.HorizontalPosition.Center, Font.VerticalPosition.Middle);
			// Centring shifts the line by -20, so 'a' starts at -20 and 'b' ends near 5.
			Assert.InRange(center[0], -20, -15);
			Assert.InRange(center[1], 0, 5);
			Assert.InRange(center[2], -5, 5);

			float[] right = bounds(Font.HorizontalPosition.Right, Font.VerticalPosition.Bottom);
			// Right alignment ends the line at 0; the empty '?' cell fills -10 to 0, so the drawn
			// 'b' ends near -15.
			Assert.InRange(right[1], -20, -15);
			Assert.InRange(right[3], -10, 0);
		}
	}
}
