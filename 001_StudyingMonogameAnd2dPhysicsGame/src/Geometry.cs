/*
 * Holds line art as a vertex list plus segments that join two vertices by index, each with its own
 * color. Geometry can be parsed from text commands, built as a circle, or combined from other
 * geometries. Transforms always work on a clone, so shared glyphs and shapes keep their own
 * vertices. Render draws every segment as a line between rounded vertex positions.
 */
using System;
using System.Collections.Generic;
using SdlDotNet.Graphics.Primitives;
using System.Drawing;
using SdlDotNet.Graphics;

using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using PointF = System.Drawing.PointF;

using VelvaLin.GameFramework;

namespace vector_survive
{
	class Geometry : ICloneable
	{
		public Geometry()
		{
			Vertices = new List<Point2D>();
			Segments = new List<Segment>();
		}

		/// <summary>
		/// Parses one command per line: "v x y" adds a vertex, "s i j" adds a segment between
		/// vertex indices, "c r g b" sets the color used by later segments, and "t" transforms the
		/// vertices added so far. Lines with any other first word are ignored.
		/// </summary>
		public Geometry(string data)
			: this()
		{
			// Segments read before any "c" line are black.
			Color currentColor = System.Drawing.Color.Black;
			string[] lines = data.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string line in lines)
			{
				string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words[0] == "v")
				{
					Vertices.Add(new Point2D(float.Parse(words[1]), float.Parse(words[2])));
				}
				else if (words[0] == "s")
				{
					Segments.Add(new Segment(int.Parse(words[1]), int.Parse(words[2]), currentColor));
				}
				else if (words[0] == "c")
				{
					currentColor = Color.FromArgb(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]));
				}
				else if (words[0] == "t")
				{
					// The "t" subcommand picks one operation: rr calls Rotate, rd calls RotateDeg,
					// t translates by x y, and s scales by one factor or by separate x and y
					// factors.
					Transform2D transformation = new Transform2D();
					if (words[1] == "rr")
					{
						transformation = transformation.Rotate(float.Parse(words[2]));
					}
					if (words[1] == "rd")
					{
						transformation = transformation.RotateDeg(float.Parse(words[2]));

					}
					if (words[1] == "t")
					{
						transformation = transformation.Translate(float.Parse(words[2]), float.Parse(words[3]));
					}
					if (words[1] == "s")
					{
						if (words.Length == 3)
						{
							transformation = transformation.Scale(float.Parse(words[2]));
						}
						if (words.Length == 4)
						{
							transformation = transformation.Scale(float.Parse(words[2]), float.Parse(words[3]));
						}
					}
					// Only vertices that already exist are moved, so vertices listed after a "t"
					// line keep their given coordinates.
					for (int i = 0; i < Vertices.Count; i++)
					{
						Vertices[i] = transformation.Apply(Vertices[i]);
					}
				}
			}
		}

		/// <summary>
		/// 円を描写します。
		/// </summary>
		/// <param name="radius">半径</param>
		/// <param name="resolution">解像度</param>
		/// <param name="color">線の色</param>
		public Geometry(float radius, int resolution, Color color)
			: this()
		{
			// Places vertices evenly around the origin; resolution 4 gives angles 0, π/2, π and
			// 3π/2.
			for (float rad = 0; rad < Math.PI * 2; rad += (float)(Math.PI * 2 / resolution))
			{
				Vertices.Add(Vector2D.FromDirection(rad, radius));
			}

			for (int i = 0; i < Vertices.Count; i++)
			{
				// The modulo joins the last vertex back to vertex 0, closing the loop: with 4
				// vertices the segments are 0-1, 1-2, 2-3 and 3-0.
				Segments.Add(new Segment(i, (i + 1) % (Vertices.Count), color));
			}
		}

		/// <summary>
		/// 頂点の一覧を取得します。
		/// </summary>
		public List<Point2D> Vertices
		{
			get;
			private set;
		}

		/// <summary>
		/// セグメントの一覧を取得します。
		/// </summary>
		public List<Segment> Segments
		{
			get;
			private set;
		}

		/// <summary>
		/// ポリゴンを追加します。ローカル座標にそのまま追加されます。
		/// </summary>
		/// <param name="geometry">追加するポリゴン</param>
		public void Add(Geometry geometry)
		{
			this.Add(geometry, new Point2D());
		}

		/// <summary>
		/// 指定座標にポリゴンを追加します。
		/// </summary>
		/// <param name="geometry">追加するポリゴン</param>
		/// <param name="x">追加する X 座標</param>
		/// <param name="y">追加する Y 座標</param>
		public void Add(Geometry geometry, float x, float y)
		{
			this.Add(geometry, new Point2D(x, y));
		}

		/// <summary>
		/// 指定座標にポリゴンを追加します。
		/// </summary>
		/// <param name="geometry">追加するポリゴン</param>
		/// <param name="location">追加する座標</param>
		public void Add(Geometry geometry, Point2D location)
		{
			// Segments are copied first, while Vertices.Count is still the old count, so each
			// index shifts past the existing vertices: with 5 vertices already present, a segment
			// (0, 1) becomes (5, 6).
			foreach (Segment segment in geometry.Segments)
			{
				this.Segments.Add(new Segment(segment.Index1 + this.Vertices.Count, segment.Index2 + this.Vertices.Count, segment.Color));
			}
			foreach (Point2D vertex in geometry.Vertices)
			{
				// Each vertex is offset by location; no other transform is applied.
				this.Vertices.Add(vertex + location);
			}
		}

		/// <summary>
		/// ポリゴンを消去します。
		/// </summary>
		public void Clear()
		{
			this.Vertices.Clear();
			this.Segments.Clear();
		}

		/// <summary>
		/// 座標を変換した新規ポリゴンを取得します。このオブジェクトは座標変換されません。
		/// </summary>
		public Geometry GetTransformedGeometry(Transform2D transform)
		{
			// Clone gives new lists, so writing transformed points into ret leaves this object's
			// vertices unchanged.
			Geometry ret = this.Clone();
			for (int i = 0; i < ret.Vertices.Count; i++)
			{
				ret.Vertices[i] = transform.Apply(ret.Vertices[i]);
			}
			return ret;
		}

		/// <summary>
		/// レンダリングを行います。
		/// </summary>
		public void Render(Surface surface)
		{
			Point point1;
			Point point2;
			Line line;
			foreach (Segment segment in this.Segments)
			{
				// Vertices are rounded to whole pixels because the line primitive takes integer
				// points.
				point1 = Point.Round(this.Vertices[segment.Index1]);
				point2 = Point.Round(this.Vertices[segment.Index2]);
				line = new Line(point1, point2);
				surface.Draw(line, segment.Color, true, false);
			}
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		public Geometry Clone()
		{
			Geometry ret = new Geometry();
			// New lists filled with the same elements; later edits to either list's contents do
			// not affect the other.
			ret.Vertices.AddRange(this.Vertices);
			ret.Segments.AddRange(this.Segments);
			return ret;
		}
	}
}
