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
        public LineSegment DecentLine { get; }
        public myTextChunk(string str, Vector startLocation, Vector endLocation, float charSpaceWidth, LineSegment ascentLine, LineSegment decentLine)
            : base(str, startLocation, endLocation, charSpaceWidth)
        {
            AscentLine = ascentLine;
            DecentLine = decentLine;
        }
    }
}
