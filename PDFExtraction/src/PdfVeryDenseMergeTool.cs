using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
namespace PDFExtraction
{
    /// <summary>
    /// PdfVeryDenseMergeTool merges the contents of input PDF files into a single one,
    /// stacked vertically in the output.
    /// </summary>
    public class PdfVeryDenseMergeTool
    {
        private Rectangle PageSize;
        private float TopMargin;
        private float BottomMargin;
        private float Gap;
        private Document Document = null;
        private PdfWriter Writer = null;
        private float YPosition = 0;
        /// <summary>
        /// Creates a PdfVeryDenseMergeTool with the specified PageSize, margins, and gap.
        /// </summary>
        public PdfVeryDenseMergeTool(Rectangle size, float top, float bottom, float gap)
        {
            PageSize = size;
            TopMargin = top;
            BottomMargin = bottom;
            Gap = gap;
        }
        /// <summary>
        /// Merges the input PDF files into the output stream, stacking their content vertically.
        /// </summary>
        /// <param name="outputStream"> a stream to which the merged output is written.</param>
        /// <param name="inputs"> a list of PdfReader objects from which content is read.</param>
        public void Merge(MemoryStream outputStream, List<PdfReader> inputs)
        {
            try
            {
                // The first reader must exist, so inputs needs at least one entry. CloseDocument
                // runs even if merging throws.
                OpenDocument(outputStream, inputs[0]);
                foreach (PdfReader input in inputs)
                {
                    Merge(input);
                }
            }
            finally
            {
                CloseDocument();
            }
        }
        /// <summary>
        /// Creates the output document and writer, opens them, and writes a first page.
        /// </summary>
        /// <param name="outputStream">The stream to which the document is written.</param>
        /// <param name="input">The first reader to be merged.</param>
        public void OpenDocument(MemoryStream outputStream, PdfReader input)
        {
            // The output pages take PageSize from the constructor, which the stacking positions use.
            Document = new Document(PageSize);
            Writer = PdfWriter.GetInstance(Document, outputStream);
            // Keeps the caller's MemoryStream open after Document.Close so the merged bytes can
            // still be read.
            Writer.CloseStream = false;
            Document.Open();
            NewPage();
        }
        /// <summary>
        /// Closes the document and resets the writer and the vertical position.
        /// </summary>
        public void CloseDocument()
        {
            try
            {
                Document.Close();
            }
            finally
            {
                // Resetting the fields lets the same instance run another Merge afterwards.
                Document = null;
                Writer = null;
                YPosition = 0;
            }
        }
        /// <summary>
        /// Creates a page and rewinds the vertical position to the top margin.
        /// </summary>
        public void NewPage()
        {
            Document.NewPage();
            // GetTop subtracts the margin from the page top, e.g. top 842 and margin 36 give 806.
            YPosition = PageSize.GetTop(TopMargin);
        }
        /// <summary>
        /// Merges the contents of a PdfReader into the output.
        /// </summary>
        /// <param name="reader"> a PdfReader.</param>
        public void Merge(PdfReader reader)
        {
            PdfReaderContentParser parser = new PdfReaderContentParser(reader);
            for (int pageIndex = 1; pageIndex <= reader.NumberOfPages; pageIndex++)
            {
                Merge(reader, parser, pageIndex);
            }
        }
        /// <summary>
        ///  Merges page pageIdx of a PdfReader into the output, vertically positioning
        /// the page content from the current y-position to the bottom margin.
        /// </summary>
        /// <param name="reader"> the PdfReader containing the page.</param>
        /// <param name="parser"> a PdfReaderContentParser for the reader.</param>
        /// <param name="pageIndex"> the index of the page (1-based).</param>
        public void Merge(PdfReader reader, PdfReaderContentParser parser, int pageIndex)
        {
            // Get the page and content
            PdfImportedPage importedPage = Writer.GetImportedPage(reader, pageIndex);
            PdfContentByte content = Writer.DirectContent;
            // Find the blank lines.
            PageVerticalAnalyzer pageVertical =
            parser.ProcessContent<PageVerticalAnalyzer>(pageIndex, new PageVerticalAnalyzer());
            // A page with fewer than two flips adds nothing to the output.
            if (pageVertical.VerticalFlips.Count < 2)
                return;
            Rectangle mediaBox = reader.GetPageSize(pageIndex);
            // Fill the page, working up from the bottom black segments.
            int bottomFlipIndex = pageVertical.VerticalFlips.Count - 1;
            // On the first pass the band goes onto the current output page. Every later band of
            // this source page starts a fresh page. A band that misses on a fresh page throws.
            bool firstPass = true;
            while (bottomFlipIndex > 0)
            {
                if (!firstPass)
                    NewPage();
                // A band fits only if it is strictly shorter than this height.
                float availableHeight = YPosition - PageSize.GetBottom(BottomMargin);
                // Find the highest white segment that fits.
                int topFlipIndex = bottomFlipIndex + 1;
            // Grows the band downward two flips at a time while it still fits. With flips 0..5,
            // bottomFlipIndex 5 tries 5-4, then 5-2, then 5-0. Space inside one band is kept.
            while (topFlipIndex > 1 &&
                    pageVertical.VerticalFlips[bottomFlipIndex] -
                        pageVertical.VerticalFlips[topFlipIndex - 2] < availableHeight)
                    topFlipIndex -= 2;
                // True once at least one pair fitted.
                if (topFlipIndex < bottomFlipIndex)
                {
                    // We have room, output the black segment preceded by white space.
                    float height = pageVertical.VerticalFlips[bottomFlipIndex] -
                    pageVertical.VerticalFlips[topFlipIndex];
                    content.SaveState();
                    // Clips to the band's height at the current position, across the full media
                    // box width, so page content outside the band is hidden.
                    content.Rectangle(0f, YPosition - height, mediaBox.Width, height);
                    content.Clip();
                    content.NewPath();
                    // Shifts the page so that the flip value at bottomFlipIndex, measured from the
                    // media box bottom, lands at YPosition.
                    Writer.DirectContent.AddTemplate(importedPage, 0f, YPosition - (pageVertical.VerticalFlips[bottomFlipIndex] - mediaBox.Bottom));
                    content.RestoreState();
                    // Gap separates consecutive bands on the output page.
                    YPosition -= height + Gap;
                    // The strip between topFlipIndex-1 and topFlipIndex is skipped, which drops
                    // that blank space.
                    bottomFlipIndex = topFlipIndex - 1;
                }
                else if (!firstPass)
                {
                    // Even a fresh page between the margins cannot hold this band.
                    throw new System.ArgumentException($"Page {pageIndex} content too large");
                }
                firstPass = false;
            }
        }
    }
}
