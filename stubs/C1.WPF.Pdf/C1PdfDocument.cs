// Stand-in for the ComponentOne C1.WPF.Pdf library (C1PdfDocument and its drawing calls), which no
// registry serves. It draws nothing: it keeps its pages, measures text roughly from the font size, and
// Save writes the strings drawn on each page, page by page in drawing order, one per line, into the
// target file. Colours, sizes and rectangles are WPF's; Font and PaperKind are this library's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace C1.WPF.Pdf
{
    public enum PaperKind
    {
        A4,
    }

    public enum PdfFontStyle
    {
        Regular,
        Bold,
    }

    public class Font
    {
        public Font(string name, double size, PdfFontStyle style)
        {
            Name = name;
            Size = size;
            Style = style;
        }

        public string Name { get; }

        public double Size { get; }

        public PdfFontStyle Style { get; }
    }

    public class Pen
    {
        public Pen(Color color, double width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; }

        public double Width { get; }
    }

    public class StringFormat
    {
        public HorizontalAlignment Alignment { get; set; }

        public VerticalAlignment LineAlignment { get; set; }
    }

    public class PdfPage
    {
        public List<string> Texte { get; } = new List<string>();
    }

    public class C1PdfDocument
    {
        public C1PdfDocument(PaperKind paperKind)
        {
            // A4 in Punkten (1/72 Zoll)
            PageRectangle = new Rect(0, 0, 595.3, 841.9);
            NewPage();
        }

        public List<PdfPage> Pages { get; } = new List<PdfPage>();

        public int CurrentPage { get; set; }

        public Rect PageRectangle { get; }

        public void NewPage()
        {
            Pages.Add(new PdfPage());
            CurrentPage = Pages.Count - 1;
        }

        public Size MeasureString(string text, Font font)
        {
            // The library measures with the font's metrics. This stub counts half the font size
            // per character and 1.2 times the size per line, so 10 characters at 10 pt give 50 by
            // 12.
            return new Size((text ?? string.Empty).Length * font.Size * 0.5, font.Size * 1.2);
        }

        public Size MeasureString(string text, Font font, double width)
        {
            Size size = MeasureString(text, font);
            if (width <= 0 || size.Width <= width)
                return size;
            return new Size(width, Math.Ceiling(size.Width / width) * size.Height);
        }

        public Size MeasureString(string text, Font font, double width, StringFormat fmt, int firstChar)
        {
            return MeasureString(text, font, width);
        }

        public void DrawString(string text, Font font, Color color, Rect rc)
        {
            DrawString(text, font, color, rc, null);
        }

        public void DrawString(string text, Font font, Color color, Rect rc, StringFormat fmt)
        {
            if (!string.IsNullOrEmpty(text))
                Pages[CurrentPage].Texte.Add(text);
        }

        /// <summary>
        /// This call and the other drawing, bookmark and target calls below do nothing here, unlike
        /// the library.
        /// </summary>
        public void DrawLine(Pen pen, double x1, double y1, double x2, double y2)
        {
        }

        public void DrawLine(Color color, double x1, double y1, double x2, double y2)
        {
        }

        public void DrawRectangle(Pen pen, Rect rc)
        {
        }

        public void FillRectangle(Color color, Rect rc)
        {
        }

        public void DrawImage(ImageSource image, Rect rc)
        {
        }

        public void AddBookmark(string text, int level, double y)
        {
        }

        public void AddTarget(string name, Rect rc)
        {
        }

        public void Save(string fileName)
        {
            List<string> texte = new List<string>();
            foreach (PdfPage page in Pages)
                texte.AddRange(page.Texte);
            // Writes plain UTF-8 text lines, not a PDF file as the library does.
            File.WriteAllLines(fileName, texte, Encoding.UTF8);
        }
    }
}
