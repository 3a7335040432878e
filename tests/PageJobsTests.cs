/*
 * Exercises PDFExtraction's page jobs: merging, splitting, password protection, text and image
 * watermarks, stamps, background overlays, adding a page, page size, n-up layout and signing. Each
 * test builds inputs with the Pdfs helpers, which write under WORK and return the path, then runs
 * one job and reads the output back. Text comes through Text, sizes and permissions through
 * iTextSharp's PdfReader, and image bounds through PdfPig. Several jobs name their output after
 * the input with a suffix such as _C, _F or _R, as the assertions on returned paths show.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using static Tests.Pdfs;

namespace Tests
{
    public class PageJobsTests
    {
        readonly PDFExtraction.PDFExtraction pdf = new PDFExtraction.PDFExtraction();

        /// <summary>
        /// One string per page, pages numbered from 1 to NumberOfPages.
        /// </summary>
        static string[] Texts(string file) => Enumerable.Range(1, new PdfReader(file).NumberOfPages).Select(p => Text(file, p)).ToArray();

        // The bounds of each image of each page.
        static UglyToad.PdfPig.Core.PdfRectangle[][] Images(string file)
        {
            // PdfPig gives bounds in points, with the origin at the bottom-left of the page.
            using (var document = PigDocument.Open(file))
                return document.GetPages().Select(p => p.GetImages().Select(i => i.BoundingBox).ToArray()).ToArray();
        }

        [Fact]
        public void FusionneListeCopiesAllPagesInOrder()
        {
            // A one-page and a two-page file give three pages, in list order.
            Assert.True(pdf.fctFusionneListePDF_boo(new[] { Pdf("LIST1.PDF", "Un"), Pdf("LIST2.PDF", "Deux", "Trois") }, "WORK/LIST.PDF"));
            Assert.Equal(new[] { "Un", "Deux", "Trois" }, Texts("WORK/LIST.PDF"));
        }

        [Fact]
        public void DecoupeCopiesThePageRangeBothEndsIncluded()
        {
            Assert.True(pdf.fctDecoupePDF_boo(Pdf("SPLIT.PDF", "Un", "Deux", "Trois", "Quatre"), 2, 3, "WORK/SPLIT_2_3.PDF"));
            // The split is finished before WORK/SPLIT.PDF, the path Pdf returned, is used as the
            // source again.
            pdf.pdfTermineDecoupe();
            Assert.Equal(new[] { "Deux", "Trois" }, Texts("WORK/SPLIT_2_3.PDF"));
            // Once finished, the same file can be split again.
            Assert.True(pdf.fctDecoupePDF_boo("WORK/SPLIT.PDF", 4, 4, "WORK/SPLIT_4.PDF"));
            Assert.Equal(new[] { "Quatre" }, Texts("WORK/SPLIT_4.PDF"));
        }

        [Fact]
        public void SecuriseNeedsThePasswordAndAllowsScreenReadersOnly()
        {
            // The output sits beside the input with _C added.
            string output = pdf.fctSecurisePDF_boo(Pdf("SECRET.PDF", "Confidentiel"), "motdepasse");
            Assert.Equal("WORK/SECRET_C.PDF", output);
            // Opening without a password must fail, so the password is required even to read.
            Assert.Throws<BadPasswordException>(() => new PdfReader(output));
            var reader = new PdfReader(output, System.Text.Encoding.ASCII.GetBytes("motdepasse"));
            // Of the four flags masked, only ALLOW_SCREENREADERS may remain set; printing, copying
            // or modifying would leave extra bits and fail.
            Assert.Equal(PdfWriter.ALLOW_SCREENREADERS, reader.Permissions & (PdfWriter.ALLOW_SCREENREADERS | PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_MODIFY_CONTENTS));
        }

        [Theory]
        [InlineData(1, new[] { true, false, false })]
        [InlineData(2, new[] { false, false, true })]
        [InlineData(0, new[] { true, true, true })]
        public void FiligraneMarksTheFirstTheLastOrEveryPage(int page, bool[] marked)
        {
            // The file name includes the page value, so the theory rows do not share a file.
            string file = Pdf("MARK" + page + ".PDF", "Un", "Deux", "Trois");
            // Clears earlier watermarks, so exactly the two added below are drawn.
            pdf.pcdRAZFiligrane();
            pdf.pcdAjouteFiligrane("BROUILLON", 0.5, 0.5, 45, 40, 0.3, BaseFont.HELVETICA, 255, 0, 0);
            pdf.pcdAjouteFiligrane("COPIE", 0.5, 0.9, 0, 20, 1, BaseFont.HELVETICA, 0, 0, 255);
            string[] texts = Texts(pdf.fctFiligrane_boo(file, page));
            // 1 marks only page 1, 2 only page 3, the last, and 0 every page; a page counts only
            // if both texts are found.
            Assert.Equal(marked, texts.Select(t => t.Contains("BROUILLON") && t.Contains("COPIE")).ToArray());
        }

        [Theory]
        [InlineData(1, new[] { 1, 0, 0 })]
        [InlineData(2, new[] { 0, 0, 1 })]
        [InlineData(3, new[] { 1, 1, 1 })]
        public void TamponneStampsTheFirstTheLastOrEveryPage(int page, int[] images)
        {
            // Here 1 means the first page, 2 the last and 3 every page, a different code from the
            // watermark job's 0. The 40 x 20 image is expected 80 pt wide.
            string output = pdf.fctTamponneFichier_boo(Pdf("STAMP" + page + ".PDF", "Un", "Deux", "Trois"), Bmp("STAMP.BMP", 40, 20), page, 0.25f, 0.5f, 200);
            var bounds = Images(output);
            Assert.Equal(images, bounds.Select(b => b.Length).ToArray());
            // 80 x 40 pt, centred a quarter across and half-way down.
            var image = bounds.First(b => b.Length > 0)[0];
            // Centred on the point: 595 * 0.25 - 40 = 108.75 for the left edge, 842 * 0.5 - 20 =
            // 401 for the bottom, each within 0.5 pt.
            Assert.Equal(595 * 0.25 - 40, image.Left, 0.5);
            Assert.Equal(842 * 0.5 - 20, image.Bottom, 0.5);
            Assert.Equal(80, image.Width, 0.5);
        }

        [Fact]
        public void FiligraneImageDrawsTheImageWithItsOpacity()
        {
            string output = pdf.fctFiligraneImage_cha(Pdf("IMGMARK.PDF", "Un", "Deux"), Bmp("MARK.BMP", 40, 40), 2, 0.5f, 0.5f, 0, 0.4);
            // Only page 2 of the two gets the image.
            Assert.Equal(new[] { 0, 1 }, Images(output).Select(b => b.Length).ToArray());
            PdfDictionary states = new PdfReader(output).GetPageN(2).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Extgstate);
            // Page 2's extended graphics states must include one whose CA entry is 0.4, the
            // opacity passed.
            Assert.Contains(states.Keys.Cast<PdfName>(), k => states.GetAsDict(k).GetAsNumber(PdfName.CA_)?.FloatValue == 0.4f);
        }

        [Theory]
        [InlineData(0, new[] { "Un\nFond", "Deux\nFond" })]
        [InlineData(2, new[] { "Un", "Deux\nFond" })]
        public void FusionneDrawsTheBackgroundOverEveryPageOrOne(int page, string[] texts)
        {
            // The background's leading newline puts its text one line below the page's own. 0
            // overlays every page, 2 only page 2.
            string output = pdf.fctFusionnePDF_boo(Pdf("OVER" + page + ".PDF", "Un", "Deux"), Pdf("FOND.PDF", "\nFond"), page);
            Assert.Equal("WORK/OVER" + page + "_F.PDF", output);
            Assert.Equal(texts, Texts(output));
        }

        [Fact]
        public void FusionneCerfaDrawsEachPageOverTheFormAtTheFormSize()
        {
            // The source pages are A5 and the form is A4; each output page carries both texts and
            // takes the form's size, as the check on page 2's height shows.
            string output = pdf.fctFusionneCerfaPDF_boo(Pdf("CERFA.PDF", PageSize.A5, 12, "Un", "Deux"), Pdf("FORM.PDF", "Formulaire"));
            Assert.Equal(new[] { "Formulaire\nUn", "Formulaire\nDeux" }, Texts(output));
            Assert.Equal(PageSize.A4.Height, new PdfReader(output).GetPageSize(2).Height);
        }

        [Fact]
        public void FusionneLotDrawsEachBackgroundInTurn()
        {
            // Both backgrounds land on page 1 only, one and two lines down, so they read as
            // separate lines after Un; page 2 is untouched.
            string output = pdf.fctFusionnePDFLot_boo(Pdf("BATCH.PDF", "Un", "Deux"), new[] { Pdf("FOND1.PDF", "\nFond1"), Pdf("FOND2.PDF", "\n\nFond2") }, 1);
            Assert.Equal(new[] { "Un\nFond1\nFond2", "Deux" }, Texts(output));
        }

        [Fact]
        public void TamponnePageStampsOnlyThePageGiven()
        {
            // The caller names the output path, and only page 2 gets the image.
            string output = pdf.fctTamponnePageFichier_boo(Pdf("PAGESTAMP.PDF", "Un", "Deux", "Trois"), "WORK/stamped.pdf", Bmp("ONE.BMP", 40, 20), 2, 0.5f, 0.5f, 0);
            Assert.Equal("WORK/stamped.pdf", output);
            Assert.Equal(new[] { 0, 1, 0 }, Images(output).Select(b => b.Length).ToArray());
        }

        [Fact]
        public void TamponnePageTblPutsTheNthImageOnPageN()
        {
            string output = pdf.fctTamponnePageFichiertbl_boo(Pdf("TBL.PDF", "Un", "Deux", "Trois"), "WORK/tbl-out.pdf", new[] { Bmp("TBL1.BMP", 40, 20), Bmp("TBL2.BMP", 40, 40) }, 0.5f, 0.5f, 0);
            // Image n goes on page n, told apart by heights 20 and 40; page 3 has no third image,
            // so its list joins to "".
            Assert.Equal(new[] { "20", "40", "" }, Images(output).Select(b => string.Join(",", b.Select(i => i.Height))).ToArray());
        }

        [Fact]
        public void AjoutePageAddsABlankA4PageThatCanBeReadAgain()
        {
            // The page added after an A5 page is A4 and blank, so page 2's text is "".
            string output = pdf.fctAjoutePage_cha(Pdf("ADD.PDF", PageSize.A5, 12, "Un"), "WORK/ADD_PLUS.PDF");
            var reader = new PdfReader(output);
            Assert.Equal(2, reader.NumberOfPages);
            Assert.Equal(PageSize.A4.Height, reader.GetPageSize(2).Height);
            Assert.Equal("", Text(output, 2));
        }

        [Fact]
        public void WidthAndHeightArePageOnesSizeInPoints()
        {
            string file = Pdf("SIZE.PDF", PageSize.A5, 12, "Un");
            // A5 is 420 x 595 pt.
            Assert.Equal(420, pdf.fctgetWidth_ree(file));
            Assert.Equal(595, pdf.fctgetHeight_ree(file));
        }

        [Theory]
        [InlineData(2, "A3", 3, 1191, 842)]
        [InlineData(4, "A4", 2, 595, 842)]
        [InlineData(16, "B5", 1, 595, 842)]
        public void ResizeLaysThePagesPerSheetOnTheSheetSizeNamed(int perSheet, string size, int sheets, float width, float height)
        {
            // Five pages: 2 per A3 sheet need three landscape sheets of 1191 x 842; 4 per A4 sheet
            // need two; 16 fit on one. The "B5" row expects 595 x 842.
            string output = pdf.fctResizePDf_cha(Pdf("NUP" + perSheet + ".PDF", "P1", "P2", "P3", "P4", "P5"), perSheet, size);
            Assert.Equal("WORK/NUP" + perSheet + "_R.PDF", output);
            var reader = new PdfReader(output);
            Assert.Equal(sheets, reader.NumberOfPages);
            // GetPageSizeWithRotation measures the sheet as displayed, so a rotated page's width
            // and height are swapped.
            Assert.Equal(width, reader.GetPageSizeWithRotation(1).Width, 1);
            Assert.Equal(height, reader.GetPageSizeWithRotation(1).Height, 1);
            string sheet = Text(output, 1);
            // Sheet 1 holds pages 1 to min(perSheet, 5) and not the page after them; with 16 per
            // sheet, P17 cannot appear anyway.
            Assert.All(Enumerable.Range(1, Math.Min(perSheet, 5)), p => Assert.Contains("P" + p, sheet));
            Assert.DoesNotContain("P" + (perSheet + 1), sheet);
        }

        [Fact]
        public void SignPdfSignsWithTheCertificateOfTheSerialNumber()
        {
            using (RSA key = RSA.Create(2048))
            {
                // A self-signed RSA certificate valid from a day ago to a day ahead, so the
                // signing time falls inside its validity.
                var request = new CertificateRequest("CN=Test signataire", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // Reloading from PFX with Exportable and PersistKeySet gives a certificate whose
                // private key is kept in a key store rather than only in memory.
                var certificate = X509CertificateLoader.LoadPkcs12(request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)).Export(X509ContentType.Pfx, ""), "", X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                using (var my = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                using (var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
                {
                    my.Open(OpenFlags.ReadWrite);
                    root.Open(OpenFlags.ReadWrite);
                    my.Add(certificate);
                    // A copy without the private key also goes into the current user's Root store.
                    root.Add(X509CertificateLoader.LoadCertificate(certificate.RawData));
                    try
                    {
                        // The certificate is found by its serial number in the user's stores.
                        string output = pdf.fctSignPDF_cha(certificate.SerialNumber, Pdf("SIGN.PDF", "Contrat"), 1, "Approuvé", 0.1, 0.1, 0.4, 0.2);
                        var fields = new PdfReader(output).AcroFields;
                        string name = fields.GetSignatureNames().Single();
                        PdfPkcs7 signature = fields.VerifySignature(name);
                        Assert.True(signature.Verify());
                        Assert.Equal("Approuvé", signature.Reason);
                        // A serial number that matches no certificate makes the job throw.
                        Assert.ThrowsAny<Exception>(() => pdf.fctSignPDF_cha("00", "WORK/SIGN.PDF", 1, "", 0, 0, 0, 0));
                    }
                    finally
                    {
                        // Runs even when an assertion fails, so the test certificate never stays
                        // in either store.
                        my.Remove(certificate);
                        root.Remove(certificate);
                    }
                }
            }
        }
    }
}
