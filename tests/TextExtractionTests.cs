using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PDFExtraction;
using Xunit;

namespace Tests
{
    public class TextExtractionTests
    {
        readonly PDFExtraction.PDFExtraction pdf = new PDFExtraction.PDFExtraction();

        [Fact]
        public void TextInfoListeGivesEachLineWithItsPositionInMillimetresFromTheTopLeft()
        {
            List<TextInfo> lines = pdf.fctTextInfoListe(Pdfs.Pdf("INFO.PDF", "Facture 42\nClient Dupont"));
            Assert.Equal(new[] { "Facture 42", "Client Dupont" }, lines.Select(l => l.Text));
            // 72 pt from the left; Helvetica 12 rises 8.6 pt above the baseline at 800 and drops 2.5 pt below the one at 780.
            Assert.Equal(72 * 0.353, lines[0].posX1, 0.1);
            Assert.Equal(297 - 808.6 * 0.353, lines[0].posY1, 0.1);
            Assert.Equal(297 - 777.5 * 0.353, lines[1].posY2, 0.1);
        }

        [Fact]
        public void TexteExtraitGlobalReadsThePageAskedOfTheFileGiven()
        {
            string first = Pdfs.Pdf("GLOBAL1.PDF", "Page une\nsuite", "Page deux"), second = Pdfs.Pdf("GLOBAL2.PDF", "Autre fichier");
            Assert.Equal("Page une\nsuite", pdf.fctTexteExtraitGlobal(first));
            Assert.Equal("Page deux", pdf.fctTexteExtraitGlobal(first, 2));
            Assert.Equal("Autre fichier", pdf.fctTexteExtraitGlobal(second));
        }

        [Fact]
        public void CleanedTextDropsRepeatedStringsTurnsGapsIntoSpacesAndTrimsLines()
        {
            string file = Pdfs.Pdf("CLEAN.PDF", "Total\t12\nTotal\n  Fin  ");
            Assert.Matches("^Total {50,70}12\nFin$", pdf.fctTexteExtraitGlobalAvecNettoyage(file));
        }

        [Fact]
        public void RegionTextLeavesOutTextOutsideTheRegion()
        {
            // Baselines at 14.6, 21.7 and 28.7 mm from the top; "Droite" starts 106 mm from the left.
            string file = Pdfs.Pdf("REGION.PDF", "Haut\nMilieu\tDroite\nBas");
            Assert.Equal("Milieu", pdf.fctTexteExtraitPourCoordonnees(file, 1, 0, 100, 18, 25));
        }

        [Fact]
        public void CleanedRegionTextKeepsTheGapAsSpaces()
        {
            string file = Pdfs.Pdf("REGION2.PDF", "Haut\nMilieu\tDroite\nBas");
            Assert.Matches("^Milieu {50,70}Droite$", pdf.fctTexteExtraitPourCoordonneesAvecNettoyage(file, 1, 0, 210, 18, 25));
        }

        [Fact]
        public void OptimisedMergePacksTheFilesOntoOnePageInOrder()
        {
            string[] files = { Pdfs.Pdf("PACK1.PDF", "Un"), Pdfs.Pdf("PACK2.PDF", "Deux\nTrois") };
            string output = pdf.fctFusionPDFAvecOptimisation_cha("WORK/PACK.PDF", files);
            Assert.Equal("WORK/PACK_O.PDF", output);
            Assert.Equal(1, new PdfReader(output).NumberOfPages);
            Assert.Equal("Un\nDeux\nTrois", pdf.fctTexteExtraitGlobal(output));
        }

        [Fact]
        public void DenseMergeStartsANewPageForTheBandThatDoesNotFit()
        {
            // Each page is used from 800 down to 40: the second page's top line still fits under
            // the first page, the rest goes onto a new page.
            string gap = new string('\n', 38);
            var readers = new List<PdfReader> { new PdfReader(Pdfs.Pdf("BANDS1.PDF", "Un" + gap + "Deux")), new PdfReader(Pdfs.Pdf("BANDS2.PDF", "Trois" + gap + "Quatre")) };
            var output = new MemoryStream();
            new PdfVeryDenseMergeTool(PageSize.A4, 18, 18, 10).Merge(output, readers);
            File.WriteAllBytes("WORK/BANDS_O.PDF", output.ToArray());
            Assert.Equal(2, new PdfReader(output.ToArray()).NumberOfPages);
            // Only the text placed on the page: each band draws its whole source page, clipped.
            Assert.Equal("Un\nDeux\nTrois", pdf.fctTexteExtraitPourCoordonnees("WORK/BANDS_O.PDF", 1, 0, 210, 0, 297));
            Assert.Equal("Quatre", pdf.fctTexteExtraitPourCoordonnees("WORK/BANDS_O.PDF", 2, 0, 210, 0, 297));
        }

        [Fact]
        public void DenseMergeRejectsABandTallerThanAPage()
        {
            var readers = new List<PdfReader> { new PdfReader(Pdfs.Pdf("SHORT.PDF", "Un")), new PdfReader(Pdfs.Pdf("TALL.PDF", PageSize.A2, 1000, "W")) };
            Assert.Throws<ArgumentException>(() => new PdfVeryDenseMergeTool(PageSize.A4, 18, 18, 10).Merge(new MemoryStream(), readers));
        }
    }
}
