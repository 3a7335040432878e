using iTextSharp.text.pdf.parser;
namespace PDFExtraction
{
    /// <summary>
    /// A text chunk that also keeps the ascent and descent lines of its run, from which TextInfo
    /// takes its corners.
    /// </summary>
    public class myTextChunk : LocationTextExtractionStrategy.TextChunk
    {
        public LineSegment AscentLine { get; }
        public LineSegment DescentLine { get; }
        public myTextChunk(string str, Vector startLocation, Vector endLocation, float charSpaceWidth, LineSegment ascentLine, LineSegment descentLine)
            : base(str, startLocation, endLocation, charSpaceWidth)
        {
            AscentLine = ascentLine;
            DescentLine = descentLine;
        }
    }
}
