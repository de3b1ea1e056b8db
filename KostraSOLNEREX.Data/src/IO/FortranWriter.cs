/*
 * Writes fixed-column text records as Fortran formatted output does: A(w, text) puts the text
 * right-aligned in w columns (cut to its first w characters when longer), I(w, number) puts the
 * number right-aligned in w columns (w asterisks when it does not fit), NextLine ends the record.
 */
using System.IO;

namespace Evdania.IO
{
    public class FortranWriter : StreamWriter
    {
        public FortranWriter(string path, bool append) : base(path, append) { }

        public void A(int width, string text)
        {
            text = text ?? string.Empty;
            Write(text.Length > width ? text.Substring(0, width) : text.PadLeft(width));
        }

        public void I(int width, int value)
        {
            string text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Write(text.Length > width ? new string('*', width) : text.PadLeft(width));
        }

        public void NextLine()
        {
            WriteLine();
        }
    }
}
