/*
 * Holds one rebuilt line of text with a box in millimetres. The top-left corner comes from the
 * first chunk's ascent line and the bottom-right corner from the last appended chunk's descent
 * line.
 */
using iTextSharp.text.pdf.parser;
namespace PDFExtraction
{
    public class TextInfo
    {
        private Vector BottomRight;
        private const float ratio = 0.353F; //for converting pdf points to millimetres
        private string m_Text;
        public float posX1, posY1, posX2, posY2;
        public string Text
        {
            get { return m_Text; }
        }
        public TextInfo(myTextChunk initialTextChunk)
        {
            posX1 = initialTextChunk.AscentLine.GetStartPoint()[0] * ratio;
            // PDF y grows upward, so the scaled value is subtracted from 297 to count downward; a
            // y of 720 points gives 297 - 254.16 = 42.84.
            posY1 = 297 - (initialTextChunk.AscentLine.GetStartPoint()[1] * ratio);
            BottomRight = initialTextChunk.DescentLine.GetEndPoint();
            posX2 = initialTextChunk.DescentLine.GetEndPoint()[0] * ratio;
            posY2 = 297 - (initialTextChunk.DescentLine.GetEndPoint()[1] * ratio);

            m_Text = initialTextChunk.Text;
        }
        public void appendText(myTextChunk additionalTextChunk)
        {
            // The line's box now ends where the added chunk ends.
            BottomRight = additionalTextChunk.DescentLine.GetEndPoint();
            posX2 = BottomRight[0] * ratio;
            posY2 = 297 - (BottomRight[1] * ratio);
            m_Text += additionalTextChunk.Text;
        }
        public void addSpace()
        {
            m_Text += " ";
        }
    }
}
