using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf.parser;
namespace PDFExtraction
{
    /// <summary>
    /// Marks the vertical spans of a page that content uses: text from its descent to its ascent
    /// line, images by the bounds they are placed in.
    /// </summary>
    public class PageVerticalAnalyzer : IRenderListener
    {
        /// <summary>
        /// Ascending y values in PDF points; entries 2k and 2k+1 are the bottom and the top of one
        /// used span. Overlapping spans are merged.
        /// </summary>
        public List<float> VerticalFlips = new List<float>();

        public void RenderText(TextRenderInfo renderInfo)
        {
            LineSegment ascent = renderInfo.GetAscentLine();
            LineSegment descent = renderInfo.GetDescentLine();
            float[] ys = { ascent.GetStartPoint()[1], ascent.GetEndPoint()[1], descent.GetStartPoint()[1], descent.GetEndPoint()[1] };
            AddVerticalUseSection(Math.Min(Math.Min(ys[0], ys[1]), Math.Min(ys[2], ys[3])), Math.Max(Math.Max(ys[0], ys[1]), Math.Max(ys[2], ys[3])));
        }

        public void RenderImage(ImageRenderInfo renderInfo)
        {
            Rectangle area = renderInfo.GetArea();
            AddVerticalUseSection(area.Bottom, area.Top);
        }

        /// <summary>
        /// Adds the span from bottom to top, merged with every span it overlaps.
        /// </summary>
        void AddVerticalUseSection(float bottom, float top)
        {
            int first = 0;
            // Spans wholly below stay as they are.
            while (first < VerticalFlips.Count && VerticalFlips[first + 1] < bottom)
                first += 2;
            int last = first;
            while (last < VerticalFlips.Count && VerticalFlips[last] <= top)
            {
                bottom = Math.Min(bottom, VerticalFlips[last]);
                top = Math.Max(top, VerticalFlips[last + 1]);
                last += 2;
            }
            VerticalFlips.RemoveRange(first, last - first);
            VerticalFlips.InsertRange(first, new[] { bottom, top });
        }
    }
}
