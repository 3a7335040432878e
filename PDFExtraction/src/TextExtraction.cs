/*
 * Gathers positioned text pieces while a page's content is parsed, then rebuilds them into lines
 * of text. RenderText stores one chunk per text piece and skips repeats. GetResultantText later
 * sorts the stored chunks and joins those on one line with estimated spaces, starting a new line
 * otherwise. It records each line as a TextInfo in TextLocationInfo.
 */
using System.Collections.Generic;
using System.Text;
using iTextSharp.text.pdf.parser;
namespace PDFExtraction
{
    public class TextExtraction : LocationTextExtractionStrategy
    {
        public List<TextChunk> LocationResult
        {
            get { return m_locationResult; }
        }
        public List<TextInfo> TextLocationInfo
        {
            get { return m_TextLocationInfo; }
        }
        private List<TextChunk> m_locationResult = new List<TextChunk>();
        private List<TextInfo> m_TextLocationInfo = new List<TextInfo>();
        public TextExtraction() : base()
        {
        }
        public override string GetResultantText()
        {
            m_locationResult.Sort();
            StringBuilder sb = new StringBuilder();
            myTextChunk lastChunk = null;
            TextInfo currentTextInfo = null;
            // Each stored chunk is cast to myTextChunk, the only type RenderText adds.
            foreach (myTextChunk chunk in m_locationResult)
            {
                if (lastChunk == null)
                {
                    sb.Append(chunk.Text);
                    currentTextInfo = new TextInfo(chunk);
                    m_TextLocationInfo.Add(currentTextInfo);
                }
                else
                {
                    float dist = chunk.distanceFromEndOf(lastChunk);
                    // A chunk joins the current line only when sameLine holds and both chunks
                    // start at exactly the same y; any other chunk starts a new line and a new
                    // TextInfo.
                    if (chunk.sameLine(lastChunk) && lastChunk.StartLocation[1] == chunk.StartLocation[1])
                    {
                        // insert one space per character-space width of the gap to the previous chunk,
                        // or a single space when the font gives the space no width
                        float totalDist = chunk.CharSpaceWidth;
                        // With CharSpaceWidth 2 and a gap of 5, totalDist goes 2, 4, 6, so two
                        // spaces are appended.
                        while (totalDist < dist)
                        {
                            totalDist += chunk.CharSpaceWidth > 0 ? chunk.CharSpaceWidth : dist;
                            sb.Append(' ');
                            currentTextInfo.addSpace();
                        }
                        sb.Append(chunk.Text);
                        currentTextInfo.appendText(chunk);
                    }
                    else
                    {
                        sb.Append('\n');
                        // Text opening a later line is trimmed in the chunk itself, so its
                        // TextInfo gets the trimmed text; the very first chunk is kept untrimmed.
                        chunk.Text = chunk.Text.Trim();
                        sb.Append(chunk.Text);
                        currentTextInfo = new TextInfo(chunk);
                        m_TextLocationInfo.Add(currentTextInfo);

                    }
                }
                lastChunk = chunk;
            }

            return sb.ToString();
        }
        public override void RenderText(TextRenderInfo renderInfo)
        {
            LineSegment segment = renderInfo.GetBaseline();
            // The ascent and descent lines are kept so TextInfo can build each line's box from
            // them.
            myTextChunk location = new myTextChunk(renderInfo.GetText(), segment.GetStartPoint(), segment.GetEndPoint(), renderInfo.GetSingleSpaceWidth(), renderInfo.GetAscentLine(), renderInfo.GetDescentLine());
            // A chunk is dropped if a kept chunk has the same text at the same start point, so
            // text drawn twice over itself appears once.
            if (!m_locationResult.Exists(t => t.Text == location.Text && t.StartLocation[0] == location.StartLocation[0] && t.StartLocation[1] == location.StartLocation[1]))
            {
                m_locationResult.Add(location);
            }
        }
    }
}
