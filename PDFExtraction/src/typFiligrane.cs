namespace PDFExtraction
{
    /// <summary>
    /// One text watermark, as pcdAjouteFiligrane records it and fctFiligrane_boo draws it.
    /// </summary>
    public class typFiligrane
    {
        public string chaMessage;
        public double PosX, PosY;
        public int PosOrientation;
        public int entFontSize;
        public double reeopacity;
        public string chaPolice;
        public int R, B, V;
    }
}
