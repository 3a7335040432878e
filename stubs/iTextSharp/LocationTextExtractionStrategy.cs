// Replaces the part of iTextSharp 5's text-parsing namespace (iTextSharp.text.pdf.parser) that
// iTextSharp.LGPLv2.Core lacks: the strategy that puts text runs in reading order.
using System;
using System.Collections.Generic;
using System.Text;

namespace iTextSharp.text.pdf.parser
{
    public class LocationTextExtractionStrategy : ITextExtractionStrategy
    {
        private readonly List<TextChunk> chunks = new List<TextChunk>();

        public virtual void RenderText(TextRenderInfo renderInfo)
        {
            LineSegment baseline = renderInfo.GetBaseline();
            chunks.Add(new TextChunk(renderInfo.GetText(), baseline.GetStartPoint(), baseline.GetEndPoint(), renderInfo.GetSingleSpaceWidth()));
        }

        public virtual void RenderImage(ImageRenderInfo renderInfo)
        {
        }

        /// <summary>
        /// The text line by line from the top of the page, left to right; a space where two chunks
        /// of a line are further apart than half a space, a newline between lines.
        /// </summary>
        public virtual string GetResultantText()
        {
            chunks.Sort();
            StringBuilder sb = new StringBuilder();
            TextChunk lastChunk = null;
            foreach (TextChunk chunk in chunks)
            {
                if (lastChunk != null)
                {
                    if (!chunk.sameLine(lastChunk))
                        sb.Append('\n');
                    else if (chunk.distanceFromEndOf(lastChunk) > chunk.CharSpaceWidth / 2)
                        sb.Append(' ');
                }
                sb.Append(chunk.Text);
                lastChunk = chunk;
            }
            return sb.ToString();
        }

        /// <summary>A run of text with the baseline it sits on.</summary>
        public class TextChunk : IComparable<TextChunk>
        {
            public string Text { get; set; }
            public Vector StartLocation { get; }
            private Vector EndLocation { get; }
            public float CharSpaceWidth { get; }
            // Unit vector along the baseline.
            private readonly float dirX, dirY;

            public TextChunk(string text, Vector startLocation, Vector endLocation, float charSpaceWidth)
            {
                Text = text;
                StartLocation = startLocation;
                EndLocation = endLocation;
                CharSpaceWidth = charSpaceWidth;
                float dx = endLocation[0] - startLocation[0], dy = endLocation[1] - startLocation[1];
                float length = (float)Math.Sqrt(dx * dx + dy * dy);
                dirX = length > 0 ? dx / length : 1;
                dirY = length > 0 ? dy / length : 0;
            }

            // The baseline's direction in whole degrees.
            private int Angle => (int)Math.Round(Math.Atan2(dirY, dirX) * 180 / Math.PI);
            // Distance of the baseline from the origin, across the text direction: y for
            // horizontal text, rounded to the point so that a line's chunks share it.
            private int Line => (int)Math.Round(StartLocation[1] * dirX - StartLocation[0] * dirY);
            // Position along the text direction.
            private float Along(Vector v) => v[0] * dirX + v[1] * dirY;

            public bool sameLine(TextChunk other) => Angle == other.Angle && Line == other.Line;

            /// <summary>The gap from the end of the other chunk to the start of this one.</summary>
            public float distanceFromEndOf(TextChunk other) => Along(StartLocation) - other.Along(other.EndLocation);

            /// <summary>By direction, then lines from the top down, then left to right.</summary>
            public int CompareTo(TextChunk other)
            {
                if (Angle != other.Angle) return Angle.CompareTo(other.Angle);
                if (Line != other.Line) return other.Line.CompareTo(Line);
                return Along(StartLocation).CompareTo(other.Along(other.StartLocation));
            }
        }
    }
}
