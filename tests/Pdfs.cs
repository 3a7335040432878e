using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Tests
{
    /// <summary>Writes the PDFs that the tests read, in the folder WORK (upper case, as the jobs want).</summary>
    static class Pdfs
    {
        static Pdfs()
        {
            Directory.CreateDirectory("WORK");
        }

        /// <summary>An A4 PDF in Helvetica 12: one page per entry, one line per '\n' (line i at y = 800 - 20 i), pieces of a line split by '\t' at x = 72, 300, 528.</summary>
        public static string Pdf(string name, params string[] pages) => Pdf(name, PageSize.A4, 12, pages);

        /// <summary>A red BMP image (width a multiple of 4); its absolute path.</summary>
        public static string Bmp(string name, int width, int height)
        {
            string path = Path.GetFullPath("WORK/" + name);
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write((byte)'B'); writer.Write((byte)'M'); writer.Write(54 + width * height * 3); writer.Write(0); writer.Write(54);
                writer.Write(40); writer.Write(width); writer.Write(height); writer.Write((short)1); writer.Write((short)24);
                writer.Write(new byte[24]);
                for (int i = 0; i < width * height; i++) writer.Write(new byte[] { 0, 0, 255 });
            }
            return path;
        }

        /// <summary>Page n's text, read by the project's own extraction.</summary>
        public static string Text(string file, int page) => new PDFExtraction.PDFExtraction().fctTexteExtraitGlobal(file, page);

        public static string Pdf(string name, Rectangle size, float fontSize, params string[] pages)
        {
            string path = "WORK/" + name;
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var document = new Document(size);
                var writer = PdfWriter.GetInstance(document, stream);
                document.Open();
                BaseFont font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                foreach (string page in pages)
                {
                    document.NewPage();
                    string[] lines = page.Split('\n');
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string[] pieces = lines[i].Split('\t');
                        for (int k = 0; k < pieces.Length; k++)
                        {
                            writer.DirectContent.BeginText();
                            writer.DirectContent.SetFontAndSize(font, fontSize);
                            writer.DirectContent.ShowTextAligned(Element.ALIGN_LEFT, pieces[k], 72 + 228 * k, size.Height - 42 - fontSize * 5 / 3 * i, 0);
                            writer.DirectContent.EndText();
                        }
                    }
                }
                document.Close();
            }
            return path;
        }
    }
}
