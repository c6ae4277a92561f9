/*
 * Segment is a serializable value that pairs two integer indices with a color. The indices are
 * stored as given, with no range check.
 */
using System;
using System.Drawing;

namespace vector_survive
{
    [Serializable]
    struct Segment
    {
        public Segment(int index1, int index2, Color color)
            : this()
        {
            this.Index1 = index1;
            this.Index2 = index2;
            this.Color = color;
        }

        public int Index1 { get; set; }
        public int Index2 { get; set; }
        public Color Color { get; set; }
    }
}
