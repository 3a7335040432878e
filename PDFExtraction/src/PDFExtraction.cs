/*
 * Wraps iTextSharp operations on PDF files: page text extraction (whole page or a millimetre
 * region), merging, splitting, encryption, text and image watermarks, stamping, background
 * overlays, several pages per sheet, dense merging and certificate signing. Many of the writing
 * methods derive the output path from the upper-cased source path by inserting a suffix such as
 * _C, _T, _F, _R or _O before .PDF, and return that path. One PdfReader, cached with its path in
 * chaFichierGlobal, is shared by the global extraction methods and the split method, and stays
 * open until pdfTermineDecoupe runs or another path arrives. Text watermarks need a fixed call
 * order: pcdRAZFiligrane, then pcdAjouteFiligrane once per mark, then fctFiligrane_boo, which
 * draws the accumulated tblFiligrane array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Security;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using iTextSharp.text.pdf.security;

namespace PDFExtraction
{
    /// <summary>
    /// Instance state is limited to the cached reader with its path and the watermark array. Every
    /// other method opens its own readers and streams for the files it is given, so those calls do
    /// not depend on each other.
    /// </summary>
    public class PDFExtraction
    {
        /// <summary>
        /// Factor from millimetres to PDF points: 1 pt is about 0.353 mm, so dividing a millimetre
        /// value by it gives points. For example, 210 mm / 0.353 comes to about 595 pt, the width
        /// of an A4 page.
        /// </summary>
        const float ratio = 0.353f;
        /// <summary>
        /// Path of the file held in objPDFReaderGlobal. It is null until the first cached open and
        /// again after pdfTermineDecoupe. The check against it is an exact, case-sensitive string
        /// comparison, so the same file written two ways counts as a new path and is reopened.
        /// </summary>
        string chaFichierGlobal;
        /// <summary>
        /// Reader shared by fctTexteExtraitGlobal, fctTexteExtraitGlobalAvecNettoyage and
        /// fctDecoupePDF_boo. Whichever of them receives a different path closes this reader before
        /// replacing it, so a split and an extraction on different files cannot overlap.
        /// </summary>
        PdfReader objPDFReaderGlobal;

        /// <summary>
        /// Collects positioned text from page 1 only, using a fresh reader opened and closed within
        /// the call. The result is the TextInfo list that the TextExtraction strategy gathers while
        /// iText parses the page, not the text string.
        /// </summary>
        public List<TextInfo> fctTextInfoListe(string chaFichier)
        {

            PdfReader reader = new PdfReader(chaFichier);
            TextExtraction custom = new TextExtraction();
            // The string returned by GetTextFromPage is discarded. The call is made for its effect
            // on the strategy, which receives every text chunk of page 1.
            PdfTextExtractor.GetTextFromPage(reader, 1, custom);
            // TextLocationInfo is read from the strategy after the reader is closed, so the
            // collected list must not depend on the reader staying open.
            reader.Close();
            return custom.TextLocationInfo;
        }
        /// <summary>
        /// Returns the text of a 1-based page, the first page by default. Calls for several pages
        /// of the same file parse it once and reuse the cached reader. A page number beyond the
        /// document's page count fails inside iText.
        /// </summary>
        public string fctTexteExtraitGlobal(string _Fichier, int Page = 1)
        {

            // The reader is cached per file name. Calling again with the same path reuses the open
            // reader, and passing a new path closes the previous one and replaces it.
            if (_Fichier != chaFichierGlobal) {
                objPDFReaderGlobal?.Close();
                objPDFReaderGlobal = new PdfReader(_Fichier);
                chaFichierGlobal = _Fichier;
            }
            // With no strategy argument, PdfTextExtractor uses its default location-based
            // strategy, which orders chunks by position on the page.
            return PdfTextExtractor.GetTextFromPage(objPDFReaderGlobal, Page);
        }
        /// <summary>
        /// Same caching as fctTexteExtraitGlobal, but the page is parsed through a TextExtraction
        /// strategy, and the returned string is whatever that strategy produces as its result text.
        /// </summary>
        public string fctTexteExtraitGlobalAvecNettoyage(string _Fichier, int Page = 1)
        {

            if (_Fichier != chaFichierGlobal) {
                objPDFReaderGlobal?.Close();
                objPDFReaderGlobal = new PdfReader(_Fichier);
                chaFichierGlobal = _Fichier;
            }
            // A new strategy is created on every call, so no strategy instance is shared between
            // pages or files.
            TextExtraction custom = new TextExtraction();
            return PdfTextExtractor.GetTextFromPage(objPDFReaderGlobal, Page, custom);
        }

        /// <summary>
        /// Returns the text found inside a rectangle given in millimetres: X1 and X2 measured from
        /// the left edge, Y1 and Y2 from the top edge. A fresh reader is opened, so the cached
        /// reader and its path are left untouched.
        /// </summary>
        public string fctTexteExtraitPourCoordonnees(string chaFichier, int Page, float reePosX1, float reePosX2, float reePosY1, float reePosY2)
        {
            // Example: X1 10, X2 100, Y1 20, Y2 50 gives x from about 28.3 to 283.3 pt and y from
            // about 784.7 down to 699.7 pt.
            PdfReader reader = new PdfReader(chaFichier);
            // The caller gives millimetres measured from the top of a 297 mm page. Subtracting
            // from 297 flips Y to PDF's bottom-up origin, and dividing by ratio converts to
            // points. For example, Y1 = 20 gives (297 - 20) / 0.353, about 785 pt.
            iTextSharp.text.Rectangle rectangle1 = new iTextSharp.text.Rectangle(reePosX1 / ratio, (297 - reePosY1) / ratio, reePosX2 / ratio, (297 - reePosY2) / ratio);
            // RegionTextRenderFilter judges each text chunk by its baseline against the rectangle,
            // so a line that crosses the region edge can still be kept whole.
            RenderFilter filter = new RegionTextRenderFilter(rectangle1);
            // The filtering listener forwards only accepted chunks to the wrapped
            // LocationTextExtractionStrategy, and GetTextFromPage returns that strategy's result.
            ITextExtractionStrategy strategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), filter);
            string chaTexte = PdfTextExtractor.GetTextFromPage(reader, Page, strategy);
            reader.Close();
            return chaTexte;
        }

        /// <summary>
        /// Concatenates every page of each file in tblFiles, in array order, into OutFile, which is
        /// created or overwritten. Pages go into the output unchanged because PdfCopy copies them
        /// rather than redrawing them.
        /// </summary>
        public bool fctFusionneListePDF_boo(string[] tblFiles, string OutFile)
        {
            // The using blocks dispose innermost first: PdfCopy, then the Document, then the
            // FileStream.
            using (FileStream objFileStream = new FileStream(OutFile, FileMode.Create))
            {
                using (var objDocument = new Document())
                {
                    using (var objPdfCopy = new PdfCopy(objDocument, objFileStream))
                    {
                        // Open must run after PdfCopy is attached to the document and before the
                        // first page is added.
                        objDocument.Open();
                        PdfReader objPDFReader = null;
                        PdfImportedPage objPage = null;
                        foreach (string file in tblFiles)
                        {
                            objPDFReader = new PdfReader(file);
                            // i is zero-based for the loop while page numbers are 1-based, hence i
                            // + 1. A 3-page file imports pages 1, 2 and 3.
                            for (int i = 0; i < objPDFReader.NumberOfPages; i++)
                            {
                                objPage = objPdfCopy.GetImportedPage(objPDFReader, i + 1);
                                objPdfCopy.AddPage(objPage);
                            }
                            // FreeReader flushes this reader's imported pages before the reader is
                            // closed. Closing first would leave the copy unable to read page data.
                            objPdfCopy.FreeReader(objPDFReader);
                            // Each input reader is closed before the next file is opened, so only
                            // one source file is held at a time.
                            objPDFReader.Close();
                        }
                    }
                }
            }
            // Only reports that the output file exists. A failure inside the loop throws instead
            // of returning false.
            return File.Exists(OutFile);
        }

        /// <summary>
        /// Takes the same millimetre region as fctTexteExtraitPourCoordonnees and opens its own
        /// reader rather than the cached one, so it does not disturb a split or global extraction
        /// in progress.
        /// </summary>
        public string fctTexteExtraitPourCoordonneesAvecNettoyage(string chaFichier, int Page, float reePosX1, float reePosX2, float reePosY1, float reePosY2)
        {

            PdfReader reader = new PdfReader(chaFichier);
            // Same millimetre-to-point and top-to-bottom conversion as the plain region
            // extraction. The flip assumes an A4-height page, so on other page sizes the region
            // lands elsewhere.
            iTextSharp.text.Rectangle rectangle1 = new iTextSharp.text.Rectangle(reePosX1 / ratio, (297 - reePosY1) / ratio, reePosX2 / ratio, (297 - reePosY2) / ratio);
            RenderFilter filter = new RegionTextRenderFilter(rectangle1);
            // The region filter wraps a TextExtraction strategy here rather than
            // LocationTextExtractionStrategy. That makes this the cleaning variant.
            ITextExtractionStrategy strategy = new FilteredTextRenderListener(new TextExtraction(), filter);
            // Page is 1-based. The returned string is whatever the TextExtraction strategy builds
            // from the chunks that passed the region filter.
            string chaTexte = PdfTextExtractor.GetTextFromPage(reader, Page, strategy);

            reader.Close();
            return chaTexte;
        }
        public bool fctDecoupePDF_boo(string _Fichier, int PageDebut, int PageFin, string chaDestination)
        {
            // Reuses the cached reader shared with the global extraction methods.
            // pdfTermineDecoupe must be called once splitting of this file is finished.
            if (_Fichier != chaFichierGlobal) {
                objPDFReaderGlobal?.Close();
                objPDFReaderGlobal = new PdfReader(_Fichier);
                chaFichierGlobal = _Fichier;
            }

            // Each call creates its own Document and FileStream, so every split writes one
            // self-contained file holding pages PageDebut through PageFin. chaDestination is
            // overwritten if it exists.
            Document objDocument = new Document();
            FileStream objFileStream = new FileStream(chaDestination, FileMode.Create);
            PdfCopy pdfCopy = new PdfCopy(objDocument, objFileStream); // use PdfCopy instead of PdfWrite otherwise the images will not show up
            objDocument.Open();

            // Both bounds are inclusive and 1-based. PageFin past the page count fails in
            // GetImportedPage.
            for (int i = PageDebut; i <= PageFin; i++)
            {
                // Example: PageDebut 3 and PageFin 5 copy pages 3, 4 and 5 in that order.
                // PageDebut greater than PageFin runs the loop zero times.
                pdfCopy.AddPage(pdfCopy.GetImportedPage(objPDFReaderGlobal, i));
            }
            // Closing the Document closes the PdfCopy but only flushes its FileStream, which is
            // closed here. The cached source reader stays open for further splits.
            objDocument.Close();
            objFileStream.Close();
            // The result is true whenever no exception was raised; failures surface as exceptions,
            // not as false.
            return true;
        }

        /// <summary>
        /// Releases the cached reader once the caller has finished with a file, whichever cached
        /// method last opened it.
        /// </summary>
        public void pdfTermineDecoupe()
        {
            // Assumes a prior split or global extraction has opened a reader. Otherwise
            // objPDFReaderGlobal is null and this throws.
            objPDFReaderGlobal.Close();
            objPDFReaderGlobal.Dispose();
            // The next split or extraction of the same file opens it again.
            chaFichierGlobal = null;
        }
        /// <summary>
        /// Writes an encrypted copy whose name ends in _C and returns its path. The input is left
        /// unchanged.
        /// </summary>
        public string fctSecurisePDF_boo(string chafichier, string chaMdp)
        {
            string chaOldFile = chafichier;
            // The path is upper-cased only to build the output name. The original casing is kept
            // for opening the input. Replace only matches ".PDF", so a path without that extension
            // gives a destination equal to the source path.
            chafichier = chafichier.ToUpper();
            string chaDestination = chafichier.Replace(".PDF", "_C.PDF");
            // The input is opened with FileShare.Read and the output with FileShare.None, so
            // others may still read the source while the destination stays locked until both using
            // blocks end.
            using (Stream inputPdfStream = new FileStream(chaOldFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream outputPdfStream = new FileStream(chaDestination, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // In this PdfEncryptor overload the third argument true selects 128-bit encryption
                // rather than 40-bit. The reader's whole document is written, encrypted, into
                // outputPdfStream.
                var reader = new PdfReader(inputPdfStream);
                // The same password is used as both user and owner password. Only screen-reader
                // access is granted; printing, copying and editing are withheld.
                PdfEncryptor.Encrypt(reader, outputPdfStream, true, chaMdp, chaMdp, PdfWriter.ALLOW_SCREENREADERS);
            }
            // Returns the upper-cased destination path, not the casing the caller passed.
            return chaDestination;
        }
        /// <summary>
        /// Watermarks drawn by fctFiligrane_boo on each selected page, in array order. The field is
        /// public, so callers can also read or replace it directly.
        /// </summary>
        public typFiligrane[] tblFiligrane;
        /// <summary>
        /// Must be called before the first pcdAjouteFiligrane. tblFiligrane starts null, and
        /// Array.Resize on it would create a one-slot array, but the later reads of Length assume
        /// it was initialised.
        /// </summary>
        public void pcdRAZFiligrane()
        {
            // Assigning an empty array discards every watermark added earlier, so each batch of
            // marks starts from nothing.
            tblFiligrane = new typFiligrane[] { };
        }
        /// <summary>
        /// fctFiligrane_boo builds BaseColor(R, V, B), and BaseColor takes red, green, blue. So V
        /// is the green component and B the blue, although B comes before V in this parameter list.
        /// Example: R 255, B 0, V 128 gives BaseColor(255, 128, 0).
        /// </summary>
        public void pcdAjouteFiligrane(string chaMessage, double PosX, double PosY, int PosOrientation, int entFontSize, double reeopacity,
            string chaPolice, int R, int B, int V)
        {
            // The array grows by one per call, so the cost is linear per add. Order of addition is
            // the order of drawing in fctFiligrane_boo.
            Array.Resize(ref tblFiligrane, tblFiligrane.Length + 1);
            // Values are stored as given. PosX and PosY are fractions of page 1's size measured
            // from the top-left, so 0.5 and 0.5 centre the text on that page.
            tblFiligrane[tblFiligrane.Length - 1] = new typFiligrane
            {
                chaMessage = chaMessage,
                PosX = PosX,
                PosY = PosY,
                PosOrientation = PosOrientation,
                entFontSize = entFontSize,
                reeopacity = reeopacity,
                chaPolice = chaPolice,
                R = R,
                B = B,
                V = V
            };

        }
        /// <summary>
        /// Stamps an image with a fill opacity onto the first, last or every page and writes a _T
        /// copy, returning its path. The upper-cased path is used both to open the input and to
        /// build the output name.
        /// </summary>
        public string fctFiligraneImage_cha(string chaSource, string chaImage, int entPage, float PosX, float PosY,
            int scale, double reeOpacity)
        {
            chaSource = chaSource.ToUpper();
            string chaDestination = chaSource.Replace(".PDF", "_T.PDF");
            using (Stream inputPdfStream = new FileStream(chaSource, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream outputPdfStream = new FileStream(chaDestination, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var objPDFReader = new PdfReader(inputPdfStream);
                // NbPages is read once. It is the last page number for entPage 2 and the loop
                // bound for entPage 3.
                int NbPages = objPDFReader.NumberOfPages;

                // PdfStamper writes the reader's pages to outputPdfStream. Content drawn through
                // GetOverContent(n) is painted above page n's existing content.
                var stamper = new PdfStamper(objPDFReader, outputPdfStream);
                PdfContentByte over = stamper.GetOverContent(1);

                // The image is loaded once, and the same Image object is positioned and added
                // again on every stamped page.
                var canvasimage = iTextSharp.text.Image.GetInstance(chaImage);
                // scale is a percentage; 0 or less keeps the image's native size.
                if (scale > 0)
                {
                    // Example: scale 50 halves both sides, so a 400×200 image is drawn as 200×100.
                    // ScaledWidth and ScaledHeight then report 200 and 100, which the centring
                    // below subtracts by half.
                    canvasimage.ScalePercent(scale);
                }
                // entPage 1 stamps the first page, 2 the last page and 3 every page. Any other
                // value writes an unchanged copy.
                switch (entPage)
                {
                    case 1:
                        over = stamper.GetOverContent(1);
                        PdfGState gstate;
                        gstate = new PdfGState();
                        // The opacity goes through a graphics state set on the overlay before the
                        // image is added, so it applies to the image drawn after it.
                        gstate.FillOpacity = (float)reeOpacity;
                        over.SetGState(gstate);
                        // PosX and PosY are fractions of the page measured from the top-left
                        // corner. The image is centred on that point. For example, on a 595×842
                        // page, PosX 0.5 and PosY 0.25 centre the image at (297.5, 631.5).
                        canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(1).Width * PosX) - (canvasimage.ScaledWidth / 2),
                            objPDFReader.GetPageSize(1).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                        over.AddImage(canvasimage);
                        break;

                    case 2:
                        // NbPages is the last page number, so on a one-page document this case
                        // stamps page 1, the same as case 1.
                        over = stamper.GetOverContent(NbPages);
                        PdfGState gstate2;
                        gstate2 = new PdfGState();
                        gstate2.FillOpacity = (float)reeOpacity;
                        over.SetGState(gstate2);
                        canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(NbPages).Width * PosX) - (canvasimage.ScaledWidth / 2),
                           objPDFReader.GetPageSize(NbPages).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                        over.AddImage(canvasimage);

                        break;

                    case 3:
                        // Pages run from 1 to NbPages inclusive. Each page gets its own graphics
                        // state and a position computed from its own size, so pages of different
                        // sizes still get the image at the same relative spot.
                        for (int i = 1; i <= NbPages; i++)
                        {

                            over = stamper.GetOverContent(i);
                            PdfGState gstate3;
                            gstate3 = new PdfGState();
                            gstate3.FillOpacity = (float)reeOpacity;
                            over.SetGState(gstate3);
                            canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(i).Width * PosX) - (canvasimage.ScaledWidth / 2),
                           objPDFReader.GetPageSize(i).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                            over.AddImage(canvasimage);
                        }
                        break;
                }

                // Closing the stamper finishes writing the output. It has to come before the using
                // blocks close the streams, or the written file is incomplete.
                stamper.Close();
            }
            return chaDestination;
        }

        /// <summary>
        /// Draws every entry of tblFiligrane as centred, rotated text on the selected pages and
        /// writes a _T copy, returning its path. An empty tblFiligrane produces a plain copy. The
        /// foreach reads the array, so pcdRAZFiligrane must have run at least once on this
        /// instance.
        /// </summary>
        public string fctFiligrane_boo(string chaSource, int entPage)
        {
            chaSource = chaSource.ToUpper();
            string chaDestination = chaSource.Replace(".PDF", "_T.PDF");
            using (Stream inputPdfStream = new FileStream(chaSource, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream outputPdfStream = new FileStream(chaDestination, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var objPDFReader = new PdfReader(inputPdfStream);
                int NbPages = objPDFReader.NumberOfPages;
                var stamper = new PdfStamper(objPDFReader, outputPdfStream);
                PdfContentByte over = stamper.GetOverContent(1);

                // stamper.Reader is the reader the stamper was built on, so the loop runs NbPages
                // times with i from 0 to NbPages - 1.
                for (int i = 0; i < stamper.Reader.NumberOfPages; i++)
                {
                    // entPage 1 marks only the first page and 2 only the last; any other value
                    // marks every page. i is zero-based here.
                    if ((entPage == 1 && i == 0) || (entPage == 2 && i == NbPages - 1) || (entPage != 1 && entPage != 2))
                    {
                        // Example on a 5-page file: entPage 2 matches only i = 4, so page 5 is
                        // marked; entPage 0 or 3 marks all five pages. i + 1 turns the index back
                        // into the page number GetOverContent expects.
                        PdfContentByte cb = stamper.GetOverContent(i + 1);
                        // Marks are drawn in array order, so a later mark paints over an earlier
                        // one where they overlap.
                        foreach (typFiligrane objFiligrane in this.tblFiligrane)
                        {
                            // A font is created for each watermark on each page. chaPolice must be
                            // a font file or built-in name that BaseFont accepts with CP1252 and
                            // embedding.
                            BaseFont objPolice = BaseFont.CreateFont(objFiligrane.chaPolice, BaseFont.CP1252, BaseFont.EMBEDDED);
                            // Colour, font and opacity are set anew for each mark, so every
                            // watermark uses only its own settings and not those of the mark drawn
                            // before it.
                            cb.BeginText();
                            cb.SetColorFill(new BaseColor(objFiligrane.R, objFiligrane.V, objFiligrane.B));
                            cb.SetFontAndSize(objPolice, objFiligrane.entFontSize);

                            // Text is painted by filling by default, so FillOpacity governs it:
                            // reeopacity 0.3 draws the glyphs at 30 percent opacity. With
                            // ALIGN_CENTER the computed point is the text's centre; on a 595×842
                            // page 1, PosX 0.5 and PosY 0.1 give (297.5, 757.8), and
                            // PosOrientation 45 turns the text counter-clockwise about that point.
                            PdfGState gstate = new PdfGState();
                            gstate.FillOpacity = (float)objFiligrane.reeopacity;
                            cb.SetGState(gstate);

                            // The position is always taken from page 1's size even when marking
                            // other pages, so pages of a different size get positions scaled to
                            // page 1. PosX and PosY are fractions from the top-left, and
                            // PosOrientation is the rotation in degrees.
                            cb.ShowTextAligned(Element.ALIGN_CENTER, objFiligrane.chaMessage,
                            objPDFReader.GetPageSize(1).Width * (float)objFiligrane.PosX, objPDFReader.GetPageSize(1).Height * (1 - (float)objFiligrane.PosY), objFiligrane.PosOrientation);
                            cb.EndText();
                        }
                    }
                }
                // Closing the stamper writes the marked pages; the using blocks then close both
                // streams.
                stamper.Close();
            }
            return chaDestination;
        }

        /// <summary>
        /// Overlays page 1 of chaFond on top of source pages: on every page when entPage is 0 or
        /// less, otherwise only on page entPage.
        /// </summary>
        public string fctFusionnePDF_boo(string chaSource, string chaFond, int entPage)
        {

            int i = 0;
            chaSource = chaSource.ToUpper();
            int n;

            string chaDestination = chaSource.Replace(".PDF", "_F.PDF");
            // The source reader supplies the pages, and the chaFond reader supplies only its first
            // page as the overlay.
            PdfReader reader1 = new PdfReader(chaSource);
            PdfReader reader2 = new PdfReader(chaFond);

            n = reader1.NumberOfPages;

            Document document = new Document(reader1.GetPageSizeWithRotation(1));
            FileStream outputStream = new FileStream(chaDestination, FileMode.Create);
            // PdfWriter, unlike PdfCopy, lets imported pages be drawn as templates onto new pages,
            // which is what allows two pages to be stacked on one output page.
            PdfWriter writer = PdfWriter.GetInstance(document, outputStream);
            document.Open();
            // DirectContent draws on whichever page is current, so after each NewPage the same cb
            // targets the new page.
            PdfContentByte cb = writer.DirectContent;

            PdfImportedPage page;
            int rotation;
            // i is incremented at the top of the loop, so inside the body it runs from 1 to n,
            // matching PDF page numbers.
            while (i < n)
            {
                i++;
                // The output page size follows each source page, including its rotation, so
                // mixed-size documents keep their layout.
                document.SetPageSize(reader1.GetPageSizeWithRotation(i));
                // SetPageSize must precede NewPage, because the size applies to the page being
                // started.
                document.NewPage();
                page = writer.GetImportedPage(reader1, i);
                rotation = reader1.GetPageRotation(i);
                // A page rotated by 90 or 270 is drawn with a quarter-turn matrix, shifted up by
                // the rotated height, so it lands upright inside the rotated page box.
                if (rotation == 90 || rotation == 270)
                {
                    // Example: a 595×842 page rotated 90 has a rotated height of 595. The matrix
                    // sends (x, y) to (y, 595 - x), so the corner (595, 0) lands at the origin and
                    // (0, 842) at (842, 595), filling the 842×595 output page.
                    cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader1.GetPageSizeWithRotation(i).Height);
                }
                else
                {
                    // The identity matrix draws the page as it is at the origin. Rotations 0 and
                    // 180 both take this branch.
                    cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                }

                // The background is drawn after the page, so it sits on top of the source content
                // rather than behind it.
                if (entPage <= 0 || entPage == i)
                {

                    // Example: entPage 3 on a 5-page source overlays only page 3; entPage 0 or -1
                    // overlays all five; entPage 9 matches no page and yields a plain copy.
                    page = writer.GetImportedPage(reader2, 1);
                    rotation = reader2.GetPageRotation(1);
                    if (rotation == 90 || rotation == 270)
                    {
                        cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader2.GetPageSizeWithRotation(1).Height);
                    }
                    else
                    {
                        cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                    }
                }
            }
            document.Close();
            // Document.Close only flushes the stream.
            outputStream.Close();
            // The readers are closed only after the document, because the writer reads page
            // content from them until the document is closed.
            reader1.Close();
            reader2.Close();
            return chaDestination;
        }
        /// <summary>
        /// Unlike fctFusionnePDF_boo, page 1 of chaFond is drawn first, as the background, and each
        /// source page is placed over it. Every output page takes the size of chaFond's first page.
        /// </summary>
        public string fctFusionneCerfaPDF_boo(string chaSource, string chaFond)
        {

            int i = 0;
            chaSource = chaSource.ToUpper();
            int n;

            string chaDestination = chaSource.Replace(".PDF", "_F.PDF");
            PdfReader reader1 = new PdfReader(chaSource);
            PdfReader reader2 = new PdfReader(chaFond);

            n = reader1.NumberOfPages;

            // The writer is attached and opened before the loop; every page drawn afterwards goes
            // through cb.
            Document document = new Document(reader1.GetPageSizeWithRotation(1));
            FileStream outputStream = new FileStream(chaDestination, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(document, outputStream);
            document.Open();
            PdfContentByte cb = writer.DirectContent;

            PdfImportedPage page;
            int rotation;
            // One output page per source page. chaFond contributes only its first page, repeated
            // on each.
            while (i < n)
            {
                i++;
                // Every output page takes the size of chaFond's first page. Each source page is
                // placed at the origin of that page, so parts of a larger source page fall outside
                // it.
                document.SetPageSize(reader2.GetPageSizeWithRotation(1));
                document.NewPage();


                page = writer.GetImportedPage(reader2, 1);
                rotation = reader2.GetPageRotation(1);
                if (rotation == 90 || rotation == 270)
                {
                    cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader2.GetPageSizeWithRotation(1).Height);
                }
                else
                {
                    cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                }

                // The source page is drawn second, over the background, with the same rotation
                // handling as the background.
                page = writer.GetImportedPage(reader1, i);
                rotation = reader1.GetPageRotation(i);
                if (rotation == 90 || rotation == 270)
                {
                    cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader1.GetPageSizeWithRotation(i).Height);
                }
                else
                {
                    cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                }

            }
            document.Close();
            outputStream.Close();
            reader1.Close();
            reader2.Close();
            return chaDestination;
        }

        /// <summary>
        /// Like fctFusionnePDF_boo but overlays the first page of each file in tblFond, in array
        /// order, so later files cover earlier ones.
        /// </summary>
        public string fctFusionnePDFLot_boo(string chaSource, string[] tblFond, int entPage)
        {

            int i = 0;
            chaSource = chaSource.ToUpper();
            int n;

            string chaDestination = chaSource.Replace(".PDF", "_F.PDF");
            PdfReader reader1 = new PdfReader(chaSource);
            // One reader per background file, filled in tblFond order; all stay open until the
            // output document is closed.
            PdfReader[] tblreader2 = new PdfReader[tblFond.Length];
            foreach (string chaFond in tblFond)
            {
                // An empty tblFond opens no readers and draws no overlays, producing a plain copy
                // of the source.
                tblreader2[i] = new PdfReader(chaFond);
                i++;
            }
            // i served as the fill index for the readers and is reset here to count source pages.
            i = 0;
            n = reader1.NumberOfPages;

            Document document = new Document(reader1.GetPageSizeWithRotation(1));
            FileStream outputStream = new FileStream(chaDestination, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(document, outputStream);
            document.Open();
            PdfContentByte cb = writer.DirectContent;

            PdfImportedPage page;
            int rotation;
            while (i < n)
            {
                i++;
                document.SetPageSize(reader1.GetPageSizeWithRotation(i));
                document.NewPage();
                page = writer.GetImportedPage(reader1, i);
                rotation = reader1.GetPageRotation(i);
                if (rotation == 90 || rotation == 270)
                {
                    cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader1.GetPageSizeWithRotation(i).Height);
                }
                else
                {
                    cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                }

                if (entPage <= 0 || entPage == i)
                {

                    // Every background's first page is drawn on each matching page. Example: with
                    // three files, three templates are stacked above the source page, the third on
                    // top.
                    foreach (PdfReader objreader in tblreader2)
                    {
                        page = writer.GetImportedPage(objreader, 1);
                        rotation = objreader.GetPageRotation(1);
                        if (rotation == 90 || rotation == 270)
                        {
                            cb.AddTemplate(page, 0, -1f, 1f, 0, 0, objreader.GetPageSizeWithRotation(1).Height);
                        }
                        else
                        {
                            cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                        }
                    }

                }
            }

            document.Close();
            outputStream.Close();
            reader1.Close();
            // The background readers are closed after the document, for the same reason as
            // reader1.
            foreach (PdfReader objreader in tblreader2)
                objreader.Close();
            return chaDestination;
        }
        /// <summary>
        /// Page 1 stamps the first page, 2 the last page and 3 every page; other values produce an
        /// unchanged copy. No opacity is applied, unlike fctFiligraneImage_cha.
        /// </summary>
        public string fctTamponneFichier_boo(string chafichier, string chaFichierTampon, int Page, float PosX, float PosY, int scale)
        {
            // The original path is kept for opening the input; only the output name uses the
            // upper-cased form.
            string chaOldFile = chafichier;
            chafichier = chafichier.ToUpper();
            string chaDestination = chafichier.Replace(".PDF", "_T.PDF");
            using (Stream inputPdfStream = new FileStream(chaOldFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream outputPdfStream = new FileStream(chaDestination, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var objPDFReader = new PdfReader(inputPdfStream);
                int NbPages = objPDFReader.NumberOfPages;
                // The image is loaded and scaled before the stamper exists, and the same Image
                // object serves every stamped page.
                var canvasimage = iTextSharp.text.Image.GetInstance(chaFichierTampon);
                if (scale > 0)
                {
                    canvasimage.ScalePercent(scale);
                }

                var stamper = new PdfStamper(objPDFReader, outputPdfStream);
                PdfContentByte over = stamper.GetOverContent(1);
                switch (Page)
                {
                    case 1:
                        over = stamper.GetOverContent(1);
                        // Example: on a 595×842 page with a 100×50 image, PosX 0.9 and PosY 0.95
                        // put the lower-left corner at (485.5, 17.1), which centres the image at
                        // (535.5, 42.1) near the bottom right.
                        canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(1).Width * PosX) - (canvasimage.ScaledWidth / 2),
                            objPDFReader.GetPageSize(1).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                        over.AddImage(canvasimage);
                        break;

                    case 2:
                        over = stamper.GetOverContent(NbPages);
                        canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(NbPages).Width * PosX) - (canvasimage.ScaledWidth / 2),
                           objPDFReader.GetPageSize(NbPages).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                        over.AddImage(canvasimage);

                        break;

                    case 3:
                        // Every page from 1 to NbPages is stamped, each positioned from its own
                        // page size.
                        for (int i = 1; i <= NbPages; i++)
                        {

                            over = stamper.GetOverContent(i);
                            canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(i).Width * PosX) - (canvasimage.ScaledWidth / 2),
                           objPDFReader.GetPageSize(i).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                            over.AddImage(canvasimage);
                        }
                        break;
                }

                // Closing the stamper writes the output before the using blocks close both
                // streams.
                stamper.Close();
            }
            return chaDestination;
        }
        /// <summary>
        /// Page is a 1-based page number here, not the 1/2/3 mode of fctTamponneFichier_boo. The
        /// caller chooses the output path.
        /// </summary>
        public string fctTamponnePageFichier_boo(string chafichier, string OutputFile, string chaFichierTampon, int Page, float PosX, float PosY, int scale)
        {
            // The caller supplies both paths, so no upper-casing or suffix is involved, and
            // OutputFile is created or overwritten.
            using (Stream inputPdfStream = new FileStream(chafichier, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream outputPdfStream = new FileStream(OutputFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var objPDFReader = new PdfReader(inputPdfStream);
                int NbPages = objPDFReader.NumberOfPages;
                var canvasimage = iTextSharp.text.Image.GetInstance(chaFichierTampon);
                if (scale > 0)
                {
                    canvasimage.ScalePercent(scale);
                }

                var stamper = new PdfStamper(objPDFReader, outputPdfStream);
                PdfContentByte over = stamper.GetOverContent(1);
                // Page must be a 1-based page number within the document. It selects both the
                // overlay layer and the page size used to centre the image.
                over = stamper.GetOverContent(Page);
                canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(Page).Width * PosX) - (canvasimage.ScaledWidth / 2),
                    objPDFReader.GetPageSize(Page).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                over.AddImage(canvasimage);

                stamper.Close();
            }
            return OutputFile;
        }
        /// <summary>
        /// The Nth image goes on page N. More images than pages makes GetOverContent return null
        /// and AddImage throw; fewer leaves the remaining pages unstamped.
        /// </summary>
        public string fctTamponnePageFichiertbl_boo(string chafichier, string OutputFile, string[] tblFichierTampon, float PosX, float PosY, int scale)
        {
            // i counts the images and doubles as the page number, so the first image goes on page
            // 1.
            int i = 0;
            using (Stream inputPdfStream = new FileStream(chafichier, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (Stream outputPdfStream = new FileStream(OutputFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var objPDFReader = new PdfReader(inputPdfStream);
                int NbPages = objPDFReader.NumberOfPages;
                var stamper = new PdfStamper(objPDFReader, outputPdfStream);
                PdfContentByte over = stamper.GetOverContent(1);
                // An empty tblFichierTampon stamps nothing, and the output is a plain copy.
                foreach (string chaFichierTampon in tblFichierTampon)
                {
                    i++;
                    var canvasimage = iTextSharp.text.Image.GetInstance(chaFichierTampon);
                    if (scale > 0)
                    {
                        canvasimage.ScalePercent(scale);
                    }
                    // The image is positioned from page i's own size, so each page's stamp is
                    // centred relative to that page.
                    over = stamper.GetOverContent(i);
                    canvasimage.SetAbsolutePosition((objPDFReader.GetPageSize(i).Width * PosX) - (canvasimage.ScaledWidth / 2),
                        objPDFReader.GetPageSize(i).Height * (1 - PosY) - (canvasimage.ScaledHeight / 2));
                    over.AddImage(canvasimage);
                }

                stamper.Close();
            }
            return OutputFile;
        }

        /// <summary>
        /// Appends one blank A4 page at the end. The output stream is closed after the stamper,
        /// which only flushes it.
        /// </summary>
        public string fctAjoutePage_cha(string chafichier, string chaDestination)
        {
            using Stream inputPdfStream = new FileStream(chafichier, FileMode.Open, FileAccess.Read, FileShare.Read);
            using Stream outputPdfStream = new FileStream(chaDestination, FileMode.Create, FileAccess.Write, FileShare.None);

            // The reader is built on the input stream, and the stamper writes the modified
            // document to the output stream.
            var objPDFReader = new PdfReader(inputPdfStream);
            var stamper = new PdfStamper(objPDFReader, outputPdfStream);
            var over = stamper.GetOverContent(1);

            // Example: on a 3-page file the new blank page becomes page 4, sized 595×842 whatever
            // the existing pages measure.
            stamper.InsertPage(objPDFReader.NumberOfPages + 1, PageSize.A4);
            stamper.Close();
            outputPdfStream.Close();
            // The reader is closed after the stamper, which no longer needs it once it has written
            // the output.
            objPDFReader.Close();
            return chaDestination;
        }

        /// <summary>
        /// Measures page 1 only, ignoring its rotation.
        /// </summary>
        public float fctgetWidth_ree(string InputFile)
        {
            // GetPageSize returns page 1's media box in points, so an A4 page gives about 595.
            using (Stream inputPdfStream = new FileStream(InputFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var objPDFReader = new PdfReader(inputPdfStream);
                return objPDFReader.GetPageSize(1).Width;
            }
        }

        /// <summary>
        /// Counterpart of fctgetWidth_ree: page 1's height in points, about 842 for portrait A4.
        /// Rotation is ignored, so a page rotated 90 still reports its unrotated height.
        /// </summary>
        public float fctgetHeight_ree(string InputFile)
        {
            using (Stream inputPdfStream = new FileStream(InputFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var objPDFReader = new PdfReader(inputPdfStream);
                return objPDFReader.GetPageSize(1).Height;
            }
        }

        /// <summary>
        /// Packs the pages of all the files densely onto A4 pages with margins of 18 and a gap of
        /// 10, as set up by PdfVeryDenseMergeTool. All inputs are read fully into memory first.
        /// </summary>
        public string fctFusionPDFAvecOptimisation_cha(string chafichier, string[] tblfiles)
        {
            // chafichier is used only to name the output; the pages come from tblfiles.
            chafichier = chafichier.ToUpper();
            string outFile = chafichier.Replace(".PDF", "_O.PDF");
            PdfVeryDenseMergeTool tool = new PdfVeryDenseMergeTool(PageSize.A4, 18, 18, 10);

            List<byte[]> listData = new List<byte[]>();
            foreach (string Fichier in tblfiles)
            {
                // The files are read in tblfiles order, which is the order in which their readers
                // are handed to Merge.
                listData.Add(File.ReadAllBytes(Fichier));
            }
            using (MemoryStream outs = new MemoryStream())
            {
                List<PdfReader> readers = new List<PdfReader>();
                foreach (byte[] data in listData)
                {
                    // Each reader parses its byte array, so no input file stays open during the
                    // merge.
                    readers.Add(new PdfReader(data));
                }
                // The result is built in memory and written to disk only after the merge
                // completes, so a failed merge leaves no partial _O file.
                tool.Merge(outs, readers);

                // WriteTo copies the stream's entire contents regardless of its current position,
                // so the stream does not need rewinding after Merge.
                using (FileStream file = new FileStream(outFile, FileMode.Create, FileAccess.Write))
                    outs.WriteTo(file);
            }
            return outFile;
        }
        /// <summary>
        /// Lays NbParPage source pages on each output sheet of size chaSortie; unknown size names
        /// fall back to A4. Supported counts are 1, 2, 4, 6, 8, 12 and 16. Counts 3, 5 and 7 draw
        /// nothing yet still consume pages.
        /// </summary>
        public string fctResizePDf_cha(string chafichier, int NbParPage, string chaSortie = "A4")
        {
            // Names are case-sensitive: "a5" matches no case and keeps A4.
            var objFormatSortie = iTextSharp.text.PageSize.A4;
            switch (chaSortie)
            {
                case "A9":
                    objFormatSortie = iTextSharp.text.PageSize.A9;
                    break;
                case "A8":
                    objFormatSortie = iTextSharp.text.PageSize.A8;
                    break;
                case "A7":
                    objFormatSortie = iTextSharp.text.PageSize.A7;
                    break;
                case "A6":
                    objFormatSortie = iTextSharp.text.PageSize.A6;
                    break;
                case "A5":
                    objFormatSortie = iTextSharp.text.PageSize.A5;
                    break;
                case "A4":
                    objFormatSortie = iTextSharp.text.PageSize.A4;
                    break;
                case "A3":
                    objFormatSortie = iTextSharp.text.PageSize.A3;
                    break;
                case "A2":
                    objFormatSortie = iTextSharp.text.PageSize.A2;
                    break;
                case "A1":
                    objFormatSortie = iTextSharp.text.PageSize.A1;
                    break;
                case "A0":
                    objFormatSortie = iTextSharp.text.PageSize.A0;
                    break;
            }

            // Only ever set to true inside the loop, and every pass tests the same page 1, so it
            // holds the same value for every sheet.
            bool boolLandscape = false;


            chafichier = chafichier.ToUpper();
            string chaDestination = chafichier.Replace(".PDF", "_R.PDF");
            float reeRatio;
            var objreader = new PdfReader(chafichier);
            var NbPages = objreader.NumberOfPages;

            int entPageCourante = 1;
            // Margins are zero. AddTemplate places pages on direct content by absolute
            // coordinates, so margins play no part in placement.
            var document = new Document(objFormatSortie, 0, 0, 0, 0);
            var outputStream = new FileStream(chaDestination, FileMode.Create, FileAccess.Write, FileShare.None);
            var writer = PdfWriter.GetInstance(document, outputStream);

            document.Open();

            PdfContentByte cb = writer.DirectContent;
            // Each pass produces one sheet and consumes up to NbParPage source pages.
            while (entPageCourante <= NbPages)
            {
                // Orientation is decided only from page 1 for every sheet, so a document mixing
                // portrait and landscape pages is laid out as if all matched page 1.
                var objtemplate = writer.GetImportedPage(objreader, 1);
                // A landscape source gets an unrotated sheet for 2, 6 and 8 per sheet and a
                // rotated one otherwise. A portrait source gets the reverse, which is why the
                // landscape cases below swap Height and Width offsets.
                if (objtemplate.Width > objtemplate.Height)
                {
                    boolLandscape = true;

                    switch (NbParPage)
                    {
                        case 2:
                            document.SetPageSize(objFormatSortie);
                            break;
                        case 6:
                            document.SetPageSize(objFormatSortie);
                            break;
                        case 8:
                            document.SetPageSize(objFormatSortie);
                            break;
                        case 12:
                            // Rotate swaps width and height, so A4 becomes 842×595. The placement
                            // offsets below refer to objFormatSortie's unrotated Width and Height
                            // even on a rotated sheet.
                            document.SetPageSize(objFormatSortie.Rotate());
                            break;
                        default:
                            document.SetPageSize(objFormatSortie.Rotate());
                            break; //mod persos
                    }
                }
                else
                {
                    switch (NbParPage)
                    {
                        case 2:
                            document.SetPageSize(objFormatSortie.Rotate());
                            break;
                        case 6:
                            document.SetPageSize(objFormatSortie.Rotate());
                            break;
                        case 8:
                            document.SetPageSize(objFormatSortie.Rotate());
                            break;
                        case 12:
                            document.SetPageSize(objFormatSortie.Rotate());
                            break;
                        default:
                            document.SetPageSize(objFormatSortie);
                            break; //mod persos
                    }
                }
                // NewPage starts the sheet at the size just set, and cb then draws on it.
                document.NewPage();
                // Each output sheet takes up to NbParPage source pages; entPageCourante advances
                // once per slot, so the last sheet may be partly filled.
                for (int i = 1; i <= NbParPage; i++)
                {
                    // entPageCourante is the next unplaced source page, and slot i on the sheet
                    // receives it.
                    objtemplate = writer.GetImportedPage(objreader, entPageCourante);
                    // The page's rotation is not applied; rotated source pages are placed unrotated.
                    switch (NbParPage)
                    {
                        case 1:
                            reeRatio = 1;
                            // With one per sheet, each page is copied at full size to the sheet's
                            // origin, so the output mirrors the source page by page.
                            cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);

                            break;
                        case 2:
                            if (boolLandscape)
                            {
                                // The scale is the sheet's long side over the source width, times
                                // 0.67. For example, with A4 (842 high) and a landscape 842-wide
                                // page, the ratio is 0.67, so two pages stack at y = 421 and y =
                                // 0.
                                reeRatio = (objFormatSortie.Height / objtemplate.Width) * 0.67f;
                                if (i == 1)
                                {

                                    cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Height / 2);

                                }
                                else
                                {
                                    cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);

                                }
                            }
                            else
                            {
                                // For a portrait source on a rotated A4 sheet the ratio is 595 /
                                // 595 × 0.67 = 0.67. The second page is offset along x by half of
                                // the unrotated height, 421.
                                reeRatio = objFormatSortie.Width / objtemplate.Width * 0.67f;
                                if (i == 1)
                                {

                                    cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                }
                                else
                                {
                                    cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 2, 0);

                                }
                            }
                            break;

                        case 4:
                            if (boolLandscape)
                            {
                                // Half scale in a 2×2 grid; the Height/Width swap reflects the
                                // sheet being rotated.
                                reeRatio = (objFormatSortie.Height / objtemplate.Width) * 0.5f;
                                switch (i)
                                {
                                    case 1:
                                        // Example on A4 with an 842×595 source: the sheet is
                                        // 842×595 and the ratio is 0.5, giving 421×297.5 cells.
                                        // Page 1 sits top-left at (0, 297.5), page 2 at (421,
                                        // 297.5), page 3 at the origin and page 4 at (421, 0).
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 2);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 2, objFormatSortie.Width / 2);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 2, 0);
                                        break;
                                }

                            }
                            else
                            {
                                // Example with a 595×842 source on an unrotated A4 sheet: the
                                // ratio 0.5 gives 297.5×421 cells. Pages fill left to right, top
                                // to bottom: (0, 421), (297.5, 421), (0, 0), (297.5, 0).
                                reeRatio = objFormatSortie.Width / objtemplate.Width * 0.5f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Height / 2);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 2, objFormatSortie.Height / 2);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 2, 0);
                                        break;
                                }

                            }
                            break;
                        case 6:
                            if (boolLandscape)
                            {
                                // The scale factors and the 0.9 and 0.4 vertical fudge factors are
                                // tuned by hand for A4-shaped pages. Other aspect ratios may
                                // overlap or leave gaps.
                                reeRatio = (objFormatSortie.Height / objtemplate.Width) * 0.38f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 3 * 2 * 0.9f);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width / 3 * 2 * 0.9f);
                                        break;
                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 3 * 0.4f);
                                        break;
                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width / 3 * 0.4f);
                                        break;
                                }

                            }
                            else
                            {
                                // Example with a 595×842 source on a rotated A4 sheet (842×595):
                                // the ratio 0.38 gives cells of about 226×320. Columns start at 0,
                                // 280.7 and 561.3 (steps of Height / 3), and rows at 297.5 and 0.
                                reeRatio = objFormatSortie.Width / objtemplate.Width * 0.38f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 2);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width / 2);
                                        break;

                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3 * 2, objFormatSortie.Width / 2);
                                        break;

                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                        break;

                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, 0);
                                        break;

                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3 * 2, 0);
                                        break;

                                }

                            }
                            break;
                        case 8:
                            if (boolLandscape)
                            {
                                reeRatio = (objFormatSortie.Height / objtemplate.Width) * 0.34f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width * 1.05f);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width * 1.05f);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 3);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width / 4 * 3);
                                        break;
                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 2 * 0.8f);
                                        break;
                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width / 4 * 2 * 0.8f);
                                        break;
                                    case 7:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 0.4f);
                                        break;
                                    case 8:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 3, objFormatSortie.Width / 4 * 0.4f);
                                        break;

                                }

                            }
                            else
                            {
                                // Example with a 595×842 source on a rotated A4 sheet: the ratio
                                // 0.34 gives cells of about 202×286. Columns start at 0, 210.5,
                                // 421 and 631.5 (steps of Height / 4), and the two rows at 297.5
                                // and 0.
                                reeRatio = objFormatSortie.Width / objtemplate.Width * 0.34f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 2);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 2);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 2);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 2);
                                        break;
                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                        break;
                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, 0);
                                        break;
                                    case 7:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, 0);
                                        break;
                                    case 8:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, 0);
                                        break;

                                }
                            }
                            break;
                        case 12:
                            if (boolLandscape)
                            {
                                reeRatio = (objFormatSortie.Height / objtemplate.Width) * 0.26f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 3 * 0.9f);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 4 * 3 * 0.9f);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 4 * 3 * 0.9f);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 4 * 3 * 0.9f);
                                        break;
                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 2 * 0.75f);
                                        break;
                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 4 * 2 * 0.75f);
                                        break;
                                    case 7:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 4 * 2 * 0.75f);
                                        break;
                                    case 8:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 4 * 2 * 0.75f);
                                        break;

                                    case 9:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 0.2f);
                                        break;
                                    case 10:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 4 * 0.2f);
                                        break;
                                    case 11:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 4 * 0.2f);
                                        break;
                                    case 12:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 4 * 0.2f);
                                        break;
                                }

                            }
                            else
                            {
                                // Example with a 595×842 source on a rotated A4 sheet: the ratio
                                // 0.25 gives 148.75×210.5 cells. Columns start at 0, 210.5, 421
                                // and 631.5, and rows at about 396.7, 198.3 and 0 (steps of Width
                                // / 3).
                                reeRatio = objFormatSortie.Width / objtemplate.Width * 0.25f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 3 * 2);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 3 * 2);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 3 * 2);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 3 * 2);
                                        break;
                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 3);
                                        break;
                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 3);
                                        break;
                                    case 7:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 3);
                                        break;
                                    case 8:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 3);
                                        break;
                                    case 9:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                        break;
                                    case 10:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, 0);
                                        break;
                                    case 11:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, 0);
                                        break;
                                    case 12:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, 0);
                                        break;
                                }
                            }
                            break;
                        case 16:
                            if (boolLandscape)
                            {
                                // Example with an 842×595 source on a rotated A4 sheet: the ratio
                                // 0.25 gives 210.5×148.75 cells in an exact 4×4 grid. Columns
                                // start at 0, 210.5, 421 and 631.5, and rows at 446.25, 297.5,
                                // 148.75 and 0.
                                reeRatio = (objFormatSortie.Height / objtemplate.Width) * 0.25f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 3);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 4 * 3);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 4 * 3);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 4 * 3);
                                        break;
                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4 * 2);
                                        break;
                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 4 * 2);
                                        break;
                                    case 7:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 4 * 2);
                                        break;
                                    case 8:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 4 * 2);
                                        break;
                                    case 9:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Width / 4);
                                        break;
                                    case 10:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, objFormatSortie.Width / 4);
                                        break;
                                    case 11:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, objFormatSortie.Width / 4);
                                        break;
                                    case 12:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, objFormatSortie.Width / 4);
                                        break;
                                    case 13:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                        break;
                                    case 14:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4, 0);
                                        break;
                                    case 15:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 2, 0);
                                        break;
                                    case 16:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Height / 4 * 3, 0);
                                        break;
                                }

                            }
                            else
                            {
                                // Example with a 595×842 source on an unrotated A4 sheet: the
                                // ratio 0.25 gives 148.75×210.5 cells in an exact 4×4 grid.
                                // Columns start at 0, 148.75, 297.5 and 446.25, and rows at 631.5,
                                // 421, 210.5 and 0.
                                reeRatio = objFormatSortie.Width / objtemplate.Width * 0.25f;
                                switch (i)
                                {
                                    case 1:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Height / 4 * 3);
                                        break;
                                    case 2:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4, objFormatSortie.Height / 4 * 3);
                                        break;
                                    case 3:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 2, objFormatSortie.Height / 4 * 3);
                                        break;
                                    case 4:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 3, objFormatSortie.Height / 4 * 3);
                                        break;
                                    case 5:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Height / 4 * 2);
                                        break;
                                    case 6:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4, objFormatSortie.Height / 4 * 2);
                                        break;
                                    case 7:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 2, objFormatSortie.Height / 4 * 2);
                                        break;
                                    case 8:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 3, objFormatSortie.Height / 4 * 2);
                                        break;
                                    case 9:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, objFormatSortie.Height / 4);
                                        break;
                                    case 10:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4, objFormatSortie.Height / 4);
                                        break;
                                    case 11:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 2, objFormatSortie.Height / 4);
                                        break;
                                    case 12:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 3, objFormatSortie.Height / 4);
                                        break;
                                    case 13:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, 0, 0);
                                        break;
                                    case 14:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4, 0);
                                        break;
                                    case 15:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 2, 0);
                                        break;
                                    case 16:
                                        cb.AddTemplate(objtemplate, reeRatio, 0, 0, reeRatio, objFormatSortie.Width / 4 * 3, 0);
                                        break;
                                }
                            }
                            break;
                        case 3:
                            break;
                        case 5:
                            break;
                        case 7:
                            break;
                    }
                    // Stops mid-sheet when pages run out, so the outer loop ends without opening
                    // an empty sheet.
                    entPageCourante++;
                    if (entPageCourante > NbPages)
                        break;
                }
            }
            document.Close();
            // Document.Close only flushes the stream; closing it lets the file be opened again.
            outputStream.Close();
            objreader.Close();
            return chaDestination;
        }
        /// <summary>
        /// Signs a _T copy of the file and returns its path, using the certificate whose serial
        /// number is chaCertificat. chaMotif becomes the signature's reason. For a visible field on
        /// a 595×842 page 1, PosX 0.1, PosY 0.9, PosFX 0.4 and PosFY 0.8 give a box from (59.5,
        /// 84.2) to (238, 168.4).
        /// </summary>
        public string fctSignPDF_cha(string chaCertificat, string chafichier, int entPage, string chaMotif, double PosX, double PosY, double PosFX, double PosFY)
        {
            chafichier = chafichier.ToUpper();
            string chaDestination = chafichier.Replace(".PDF", "_T.PDF");
            // The reader and output stream are disposed by the using blocks after the stamper has
            // closed.
            using (PdfReader objreader = new PdfReader(chafichier))
            using (FileStream fos = new FileStream(chaDestination, FileMode.Create))
            {

                // CreateSignature with '\0' keeps the PDF version of the input. The signature is
                // written over a copy, not appended incrementally.
                PdfStamper stamper = PdfStamper.CreateSignature(objreader, fos, '\0');
                // The appearance carries the reason and, when requested, the visible field;
                // SignDetached reads it when building the signature.
                PdfSignatureAppearance appearance = stamper.SignatureAppearance;
                appearance.Reason = chaMotif;

                // Only the current user's personal store is searched, so the certificate and its
                // private key must be installed there for the account running the code.
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                // The certificate is looked up by serial number in the current user's personal
                // store, and only valid certificates are matched. If none is found, cert[0]
                // throws.
                X509CertificateCollection cert = store.Certificates.Find(X509FindType.FindBySerialNumber,
                    chaCertificat, true);
                // The first match is used; a serial number normally identifies a single
                // certificate in the store.
                X509Certificate2 certif = (X509Certificate2)cert[0];

                // iText's signing API takes a BouncyCastle certificate chain, so the .NET
                // certificate is converted. The chain holds only the signer, with no intermediate
                // certificates.
                var BouncyCertificat = DotNetUtilities.FromX509Certificate(certif);
                List<Org.BouncyCastle.X509.X509Certificate> chain = new List<Org.BouncyCastle.X509.X509Certificate> { BouncyCertificat };
                store.Close();
                // The private key must be exportable to be converted for BouncyCastle. A
                // non-exportable key makes this call throw.
                var parsedPrivateKey = DotNetUtilities.GetKeyPair(certif.PrivateKey).Private;
                // The digest name is passed as a string that iText resolves; the key comes from
                // the converted key pair, so signing runs in process with no external device.
                IExternalSignature pks = new PrivateKeySignature(parsedPrivateKey, "SHA-256");

                // PosX and PosY both 0 means an invisible signature; otherwise a rectangle is
                // drawn.
                if (PosX == 0 && PosY == 0)
                {

                }
                else
                {

                    // The corners are fractions of page 1's size from the top-left, while entPage
                    // chooses which page carries the field.
                    appearance.SetVisibleSignature(
                       new iTextSharp.text.Rectangle(objreader.GetPageSize(1).Width * (float)PosX,
                       objreader.GetPageSize(1).Height * (1 - (float)PosY),
                      objreader.GetPageSize(1).Width * (float)PosFX,
                      objreader.GetPageSize(1).Height * (1 - (float)PosFY)),
                      entPage, null);
                }
                // Detached CMS signature using SHA-256. No CRL, OCSP or timestamp is added, and 0
                // lets iText estimate the reserved size.
                MakeSignature.SignDetached(appearance, pks, chain, null, null, null, 0, CryptoStandard.Cms);
                //close the stamper

                stamper.Close();
            }
            // Returns the upper-cased destination path, which now holds the signed copy.
            return chaDestination;
        }
    }
}
