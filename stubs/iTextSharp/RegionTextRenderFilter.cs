// Replaces the part of iTextSharp 5's text-parsing namespace (iTextSharp.text.pdf.parser) that
// iTextSharp.LGPLv2.Core lacks: filtering what a strategy is given.
using System;

namespace iTextSharp.text.pdf.parser
{
    public abstract class RenderFilter
    {
        public abstract bool AllowText(TextRenderInfo renderInfo);
    }

    /// <summary>Lets through text whose baseline lies in or crosses a rectangle.</summary>
    public class RegionTextRenderFilter : RenderFilter
    {
        private readonly float left, bottom, right, top;

        public RegionTextRenderFilter(Rectangle filterRect)
        {
            // The corners may be given in any order.
            left = Math.Min(filterRect.Left, filterRect.Right);
            right = Math.Max(filterRect.Left, filterRect.Right);
            bottom = Math.Min(filterRect.Bottom, filterRect.Top);
            top = Math.Max(filterRect.Bottom, filterRect.Top);
        }

        public override bool AllowText(TextRenderInfo renderInfo)
        {
            LineSegment baseline = renderInfo.GetBaseline();
            float x = baseline.GetStartPoint()[0], y = baseline.GetStartPoint()[1];
            float dx = baseline.GetEndPoint()[0] - x, dy = baseline.GetEndPoint()[1] - y;
            // Clips the segment x + t*dx, y + t*dy (t from 0 to 1) to each side in turn; it
            // touches the rectangle when some t is left.
            float tMin = 0, tMax = 1;
            return Clip(-dx, x - left, ref tMin, ref tMax) && Clip(dx, right - x, ref tMin, ref tMax)
                && Clip(-dy, y - bottom, ref tMin, ref tMax) && Clip(dy, top - y, ref tMin, ref tMax);
        }

        // Keeps the part of the segment where t*p <= q.
        private static bool Clip(float p, float q, ref float tMin, ref float tMax)
        {
            if (p == 0) return q >= 0;
            float t = q / p;
            if (p < 0) tMin = Math.Max(tMin, t);
            else tMax = Math.Min(tMax, t);
            return tMin <= tMax;
        }
    }

    /// <summary>Passes the strategy only the text that every filter lets through.</summary>
    public class FilteredTextRenderListener : ITextExtractionStrategy
    {
        private readonly ITextExtractionStrategy deleg;
        private readonly RenderFilter[] filters;

        public FilteredTextRenderListener(ITextExtractionStrategy deleg, params RenderFilter[] filters)
        {
            this.deleg = deleg;
            this.filters = filters;
        }

        public void RenderText(TextRenderInfo renderInfo)
        {
            if (Array.TrueForAll(filters, f => f.AllowText(renderInfo)))
                deleg.RenderText(renderInfo);
        }

        public void RenderImage(ImageRenderInfo renderInfo)
        {
            deleg.RenderImage(renderInfo);
        }

        public string GetResultantText() => deleg.GetResultantText();
    }
}
