/*
 * Checks the project's PDF text extraction and merging from end to end. Each test writes its own
 * PDFs into WORK, mostly through Pdfs, under names no other test uses. It then reads them back
 * through PDFExtraction or PdfVeryDenseMergeTool and compares text, positions or page counts.
 * Point values are turned into millimetres at 0.353 mm per point, measured down from the top of
 * the 297 mm A4 page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PDFExtraction;
using Xunit;

namespace Tests
{
    public class TextExtractionTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// extractor.
        /// </summary>
        readonly PDFExtraction.PDFExtraction pdf = new PDFExtraction.PDFExtraction();

        [Fact]
        public void TextInfoListeGivesEachLineWithItsPositionInMillimetresFromTheTopLeft()
        {
            // The third line, "Total" and "12" drawn as two chunks at 72 and 300 pt, comes back as
            // one entry, so only the first two texts are compared and the third is checked for
            // where it ends.
            List<TextInfo> lines = pdf.fctTextInfoListe(Pdfs.Pdf("INFO.PDF", "Facture 42\nClient Dupont\nTotal\t12"));
            Assert.Equal(new[] { "Facture 42", "Client Dupont" }, lines.Take(2).Select(l => l.Text));
            // 72 pt from the left; Helvetica 12 rises 8.6 pt above the baseline at 800 and drops 2.5 pt below the one at 780.
            Assert.Equal(72 * 0.353, lines[0].posX1, 0.1);
            // Top of the first line: 808.6 pt × 0.353 ≈ 285.4 mm above the bottom, so about 11.6
            // mm down from the top.
            Assert.Equal(297 - 808.6 * 0.353, lines[0].posY1, 0.1);
            // Bottom of the second line: 777.5 × 0.353 ≈ 274.5 mm above the bottom, about 22.5 mm
            // down.
            Assert.Equal(297 - 777.5 * 0.353, lines[1].posY2, 0.1);
            // A line of two chunks ends where its second one, "12" at 300 pt and 13.3 pt wide, ends.
            Assert.Equal(313.3 * 0.353, lines[2].posX2, 0.1);
        }

        [Fact]
        public void TexteExtraitGlobalReadsThePageAskedOfTheFileGiven()
        {
            string first = Pdfs.Pdf("GLOBAL1.PDF", "Page une\nsuite", "Page deux"), second = Pdfs.Pdf("GLOBAL2.PDF", "Autre fichier");
            // Without a page number the first page is read, with its two lines joined by a single
            // '\n'.
            Assert.Equal("Page une\nsuite", pdf.fctTexteExtraitGlobal(first));
            Assert.Equal("Page deux", pdf.fctTexteExtraitGlobal(first, 2));
            // Reading a second file after the first shows the extractor follows the path it is
            // given, not the last file read.
            Assert.Equal("Autre fichier", pdf.fctTexteExtraitGlobal(second));
        }

        [Fact]
        public void CleanedTextKeepsRepeatedStringsTurnsGapsIntoSpacesAndTrimsLines()
        {
            string file = Pdfs.Pdf("CLEAN.PDF", "Total\t12\nTotal\n  Fin  ");
            // The 228 pt gap between "Total" and "12" must come out as 50 to 70 spaces, the second
            // "Total" stays though it repeats the first, and the spaces around "Fin" are trimmed.
            Assert.Matches("^Total {50,70}12\nTotal\nFin$", pdf.fctTexteExtraitGlobalAvecNettoyage(file));
        }

        [Fact]
        public async Task CleanedTextPutsOneSpaceInAGapWhenTheFontGivesTheSpaceNoWidth()
        {
            // Built by hand because Pdfs only writes Helvetica, and this test needs a Type3 font.
            using (var stream = new FileStream("WORK/TYPE3.PDF", FileMode.Create))
            {
                var document = new Document(PageSize.A4);
                var writer = PdfWriter.GetInstance(document, stream);
                document.Open();
                var font = new Type3Font(writer, new[] { 'a', 'b', ' ' }, false);
                font.DefineGlyph('a', 600, 0, 0, 500, 700).Rectangle(0, 0, 500, 700);
                font.DefineGlyph('b', 600, 0, 0, 500, 700).Circle(250, 350, 250);
                // A space of width 0, so a gap cannot be measured in this font's spaces.
                font.DefineGlyph(' ', 0, 0, 0, 0, 0);
                foreach (var (text, x) in new[] { ("ab", 72), ("ba", 300) })
                {
                    writer.DirectContent.BeginText();
                    writer.DirectContent.SetFontAndSize(font, 12);
                    writer.DirectContent.SetTextMatrix(x, 700);
                    writer.DirectContent.ShowText(text);
                    writer.DirectContent.EndText();
                }
                document.Close();
            }
            // Cleaning runs on a worker task raced against a 30-second delay; if the delay wins,
            // Assert.Same fails, so a cleaning that never ends fails the test instead of hanging
            // the run.
            Task<string> cleaning = Task.Run(() => pdf.fctTexteExtraitGlobalAvecNettoyage("WORK/TYPE3.PDF"));
            Assert.Same(cleaning, await Task.WhenAny(cleaning, Task.Delay(TimeSpan.FromSeconds(30))));
            // The gap from 72 to 300 pt is then filled with exactly one space.
            Assert.Equal("ab ba", await cleaning);
        }

        [Fact]
        public void RegionTextLeavesOutTextOutsideTheRegion()
        {
            // Baselines at 14.6, 21.7 and 28.7 mm from the top; "Droite" starts 106 mm from the left.
            string file = Pdfs.Pdf("REGION.PDF", "Haut\nMilieu\tDroite\nBas");
            // Only "Milieu" has its baseline, at 21.7 mm, between 18 and 25, and "Droite" starts
            // beyond the 100 mm edge.
            Assert.Equal("Milieu", pdf.fctTexteExtraitPourCoordonnees(file, 1, 0, 100, 18, 25));
        }

        [Fact]
        public void CleanedRegionTextKeepsTheGapAsSpaces()
        {
            string file = Pdfs.Pdf("REGION2.PDF", "Haut\nMilieu\tDroite\nBas");
            // Widening the region to 210 mm takes in "Droite", and the gap between the two pieces
            // becomes 50 to 70 spaces, as in the cleaned page text.
            Assert.Matches("^Milieu {50,70}Droite$", pdf.fctTexteExtraitPourCoordonneesAvecNettoyage(file, 1, 0, 210, 18, 25));
        }

        [Fact]
        public void OptimisedMergePacksTheFilesOntoOnePageInOrder()
        {
            // The first file is A5; the output is A4 all the same.
            string[] files = { Pdfs.Pdf("PACK1.PDF", PageSize.A5, 12, "Un"), Pdfs.Pdf("PACK2.PDF", "Deux\nTrois") };
            string output = pdf.fctFusionPDFAvecOptimisation_cha("WORK/PACK.PDF", files);
            // The merged file's name is the output path with "_O" put before the extension.
            Assert.Equal("WORK/PACK_O.PDF", output);
            Assert.Equal(1, new PdfReader(output).NumberOfPages);
            // The A5 size of the first file does not carry over to the output.
            Assert.Equal(PageSize.A4.Height, new PdfReader(output).GetPageSize(1).Height);
            Assert.Equal("Un\nDeux\nTrois", pdf.fctTexteExtraitGlobal(output));
        }

        [Fact]
        public void DenseMergeStartsANewPageForTheBandThatDoesNotFit()
        {
            // Each page is used from 800 down to 40: the second page's top line still fits under
            // the first page, the rest goes onto a new page.
            string gap = new string('\n', 38);
            // With 38 line breaks, the last line of each file sits at 800 - 20 × 38 = 40 pt.
            var readers = new List<PdfReader> { new PdfReader(Pdfs.Pdf("BANDS1.PDF", "Un" + gap + "Deux")), new PdfReader(Pdfs.Pdf("BANDS2.PDF", "Trois" + gap + "Quatre")) };
            var output = new MemoryStream();
            new PdfVeryDenseMergeTool(PageSize.A4, 18, 18, 10).Merge(output, readers);
            // Saved to a file because the region extraction takes a path.
            File.WriteAllBytes("WORK/BANDS_O.PDF", output.ToArray());
            Assert.Equal(2, new PdfReader(output.ToArray()).NumberOfPages);
            // Only the text placed on the page: each band draws its whole source page, clipped.
            Assert.Equal("Un\nDeux\nTrois", pdf.fctTexteExtraitPourCoordonnees("WORK/BANDS_O.PDF", 1, 0, 210, 0, 297));
            // The fourth line, which did not fit, is alone on the second page.
            Assert.Equal("Quatre", pdf.fctTexteExtraitPourCoordonnees("WORK/BANDS_O.PDF", 2, 0, 210, 0, 297));
        }

        [Fact]
        public void DenseMergeRejectsABandTallerThanAPage()
        {
            // 1000 pt text on an A2 page gives a band taller than an A4 page can hold.
            var readers = new List<PdfReader> { new PdfReader(Pdfs.Pdf("SHORT.PDF", "Un")), new PdfReader(Pdfs.Pdf("TALL.PDF", PageSize.A2, 1000, "W")) };
            Assert.Throws<ArgumentException>(() => new PdfVeryDenseMergeTool(PageSize.A4, 18, 18, 10).Merge(new MemoryStream(), readers));
        }
    }
}
