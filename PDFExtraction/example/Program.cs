/*
 * Prints, for the PDF named by the first argument, page 1's raw and cleaned text, each TextInfo
 * line with its two corners to one decimal, and the first page's width and height in points.
 */
using System;
using PDFExtraction;

// Usage: PDFExample file.pdf
class Program
{
    static void Main(string[] args)
    {
        var pdf = new PDFExtraction.PDFExtraction();
        Console.WriteLine("--- Text of page 1");
        // args[0] is read with no check, so running without an argument throws
        // IndexOutOfRangeException here.
        Console.WriteLine(pdf.fctTexteExtraitGlobal(args[0], 1));
        Console.WriteLine("--- Cleaned text of page 1");
        Console.WriteLine(pdf.fctTexteExtraitGlobalAvecNettoyage(args[0], 1));
        Console.WriteLine("--- Lines of page 1 (millimetres from the top-left)");
        foreach (TextInfo line in pdf.fctTextInfoListe(args[0]))
            Console.WriteLine($"({line.posX1:0.0}, {line.posY1:0.0}) - ({line.posX2:0.0}, {line.posY2:0.0}) {line.Text}");
        Console.WriteLine($"--- Page size: {pdf.fctgetWidth_ree(args[0])} x {pdf.fctgetHeight_ree(args[0])} pt");
    }
}
