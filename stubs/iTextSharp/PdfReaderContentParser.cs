// Replaces the part of iTextSharp 5's text-parsing namespace (iTextSharp.text.pdf.parser) that
// iTextSharp.LGPLv2.Core lacks: the content parser and what it reports. The page is read with PdfPig.
using System;
using System.Collections.Generic;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using PigRectangle = UglyToad.PdfPig.Core.PdfRectangle;

namespace iTextSharp.text.pdf.parser
{
    /// <summary>A point on the page: index 0 is x, 1 is y.</summary>
    public class Vector
    {
        private readonly float[] vals;
        public Vector(float x, float y)
        {
            vals = new[] { x, y };
        }
        public float this[int index] => vals[index];
    }

    public class LineSegment
    {
        private readonly Vector startPoint, endPoint;
        public LineSegment(Vector startPoint, Vector endPoint)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
        }
        public Vector GetStartPoint() => startPoint;
        public Vector GetEndPoint() => endPoint;
    }

    /// <summary>One run of text: letters shown by one operation, with no gap between them.</summary>
    public class TextRenderInfo
    {
        private readonly List<Letter> letters;
        internal TextRenderInfo(List<Letter> letters)
        {
            this.letters = letters;
        }
        private Letter First => letters[0];
        private Letter Last => letters[letters.Count - 1];
        private static Vector ToVector(PdfPoint p) => new Vector((float)p.X, (float)p.Y);

        public string GetText() => string.Concat(letters.ConvertAll(l => l.Value));
        public LineSegment GetBaseline() => new LineSegment(ToVector(First.StartBaseLine), ToVector(Last.EndBaseLine));
        public LineSegment GetAscentLine() => new LineSegment(ToVector(First.GlyphRectangleLoose.TopLeft), ToVector(Last.GlyphRectangleLoose.TopRight));
        public LineSegment GetDescentLine() => new LineSegment(ToVector(First.GlyphRectangleLoose.BottomLeft), ToVector(Last.GlyphRectangleLoose.BottomRight));

        /// <summary>
        /// The width of a space (character code 32) in the run's font at its size. PdfPig gives a
        /// glyph's width in text space, for a font size of 1.
        /// </summary>
        public float GetSingleSpaceWidth() => SpaceWidth(First);

        internal static float SpaceWidth(Letter letter)
        {
            return (float)(letter.GetFont().GetBoundingBox(32).Width * letter.PointSize);
        }
    }

    /// <summary>One image placed on the page.</summary>
    public class ImageRenderInfo
    {
        private readonly Rectangle area;
        internal ImageRenderInfo(PigRectangle bounds)
        {
            area = new Rectangle((float)bounds.Left, (float)bounds.Bottom, (float)bounds.Right, (float)bounds.Top);
        }
        /// <summary>The bounds the image is placed in, in page coordinates.</summary>
        public Rectangle GetArea() => area;
    }

    public interface IRenderListener
    {
        void RenderText(TextRenderInfo renderInfo);
        void RenderImage(ImageRenderInfo renderInfo);
    }

    public interface ITextExtractionStrategy : IRenderListener
    {
        string GetResultantText();
    }

    public class PdfReaderContentParser
    {
        private readonly byte[] pdf;

        public PdfReaderContentParser(PdfReader reader)
        {
            RandomAccessFileOrArray file = reader.SafeFile;
            bool wasOpen = file.IsOpen();
            if (!wasOpen) file.ReOpen();
            try
            {
                file.Seek(0);
                pdf = new byte[file.Length];
                file.ReadFully(pdf);
            }
            finally
            {
                if (!wasOpen) file.Close();
            }
        }

        /// <summary>
        /// Reports each run of text of the page, in content order, then each image, and returns the listener.
        /// </summary>
        public E ProcessContent<E>(int pageNumber, E listener) where E : IRenderListener
        {
            using (PigDocument document = PigDocument.Open(pdf))
            {
                Page page = document.GetPage(pageNumber);
                List<Letter> run = new List<Letter>();
                foreach (Letter letter in page.Letters)
                {
                    if (run.Count > 0 && !Continues(run[run.Count - 1], letter))
                    {
                        listener.RenderText(new TextRenderInfo(run));
                        run = new List<Letter>();
                    }
                    run.Add(letter);
                }
                if (run.Count > 0) listener.RenderText(new TextRenderInfo(run));
                foreach (IPdfImage image in page.GetImages())
                    listener.RenderImage(new ImageRenderInfo(image.BoundingBox));
            }
            return listener;
        }

        /// <summary>True when the letter is shown by the same operation and starts where the previous one ends.</summary>
        private static bool Continues(Letter previous, Letter letter)
        {
            if (previous.TextSequence != letter.TextSequence) return false;
            double dx = letter.StartBaseLine.X - previous.EndBaseLine.X;
            double dy = letter.StartBaseLine.Y - previous.EndBaseLine.Y;
            return Math.Sqrt(dx * dx + dy * dy) <= TextRenderInfo.SpaceWidth(previous) / 2;
        }
    }

    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber)
        {
            return GetTextFromPage(reader, pageNumber, new LocationTextExtractionStrategy());
        }

        public static string GetTextFromPage(PdfReader reader, int pageNumber, ITextExtractionStrategy strategy)
        {
            return new PdfReaderContentParser(reader).ProcessContent(pageNumber, strategy).GetResultantText();
        }
    }
}
