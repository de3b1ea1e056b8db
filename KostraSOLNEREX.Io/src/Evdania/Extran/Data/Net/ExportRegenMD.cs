/*
 * Writes a model rain series as a fixed-column text file through a FortranWriter. The lines come
 * out in this order: a title line, a header line, one line per comment, data lines of twelve
 * interval values each, and a closing end line. The constructor truncates the start time to the
 * full hour. It turns the start minute into a count of leading zero intervals for the nested
 * iterator, which then hands out table values 1 to number one at a time. WriteFile is the only
 * public entry. Every value is multiplied by 100 and rounded to an integer before it is written.
 */
using KostraSOLNEREX.Data;
using Evdania.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evdania.Extran.Data.Net
{
    public class ExportRegenMD
    {
        private string Dateiname
        {
            get;
            set;
        }
        private string m_title;
        private DateTime m_dtFrom;
        private List<string> m_lstComments;
        private ModellRegenIterator iterator;
        // Konstanten definieren
        private readonly int intervallBreite = 5; // Breite eines Intervalls in Minuten
        private readonly int intervalleProZeile = 12; // = 60 Minuten
        /// <summary>
        /// Overwritten in the constructor with intervalleProZeile * intervallBreite, so it always
        /// matches the interval width actually in use.
        /// </summary>
        private readonly int dauerProZeile = 60; // in Minuten
        private readonly string station = "KDWD";
        /// <summary>
        /// Exponent for value scaling: values are multiplied by 10^|DIMENSION| = 100, and the same
        /// number is written into the header line.
        /// </summary>
        private readonly int DIMENSION = -2;

        /// <summary>
        /// Example: dtFrom 14:17 with width 5 gives m_dtFrom 14:00 and 17 / 5 = 3 leading zero
        /// intervals, so the first table value falls into the 14:15–14:20 slot. Integer division
        /// drops the remaining 2 minutes.
        /// </summary>
        public ExportRegenMD(string title, List<string> lstComments, int number, ModellRegenTabelle tabelle, DateTime dtFrom, string dateiname, int intervallBreite = 5)
        {
            this.intervallBreite = intervallBreite;
            dauerProZeile = intervalleProZeile * intervallBreite;
            m_title = title;
            m_lstComments = lstComments;
            m_dtFrom = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day, dtFrom.Hour, 0, 0);
            iterator = new ModellRegenIterator(tabelle, number, dtFrom.Minute / intervallBreite);
            Dateiname = dateiname;
        }

        public void WriteFile()
        {
            using (FortranWriter sw = new FortranWriter(Dateiname, false))
            {
                // The title line is record 1, the header record 2, and the comments start at
                // record 3. The data lines follow, and the end line must come last.
                WriteText(sw, 1, m_title);
                WriteHeader(sw, 2);
                WriteComments(sw, 3);
                WriteMinutenWerte(sw);
                WriteEnd(sw);
            }
        }

        private void WriteHeader(FortranWriter writer, int nummer)
        {
            writer.A(5, station);
            // The interpolation holes hold the constant 0, so the text written is " 0 0   0".
            writer.A(8, $" {0} {0}   {0}");
            writer.I(2, nummer);
            writer.A(5, $" {0} {0} ");
            writer.I(5, intervallBreite);
            writer.I(5, DIMENSION);
            // The header carries only the start day; hour and minute are written as 0 even when
            // the series starts later in the day.
            WriteDate(writer, m_dtFrom.Day, m_dtFrom.Month, m_dtFrom.Year, 0, 0);
            writer.A(14, $" ");
            // The number of comment lines that follow the header.
            writer.I(5, m_lstComments.Count);
            writer.A(5, "N");
            writer.A(10, "mm/IB");
            writer.NextLine();
        }

        private void WriteComments(FortranWriter writer, int nummer)
        {
            int iCount = 0;
            foreach (string str in m_lstComments)
            {
                // Each comment gets its own record number: 3, 4, 5 and so on for the default call.
                WriteText(writer, nummer + iCount, str);
                iCount++;
            }
        }

        private void WriteText(FortranWriter writer, int nummer, string comment)
        {
            writer.A(5, $"{station}");
            writer.A(8, $" {0} {0}   {0}");
            writer.I(2, nummer);
            writer.A(5, $" {0} {0} ");
            // Null or empty comments produce an empty text field; other comments are trimmed
            // before writing.
            writer.A(60, $"{(string.IsNullOrEmpty(comment) ? string.Empty : comment.Trim())}");
            writer.NextLine();
        }

        private void WriteMinutenWerte(FortranWriter writer)
        {
            DateTime dt = new DateTime(m_dtFrom.Year, m_dtFrom.Month, m_dtFrom.Day, m_dtFrom.Hour, 0, 0);
            // Eof is tested only between whole lines. The last line is therefore always filled to
            // twelve values, padded with zeros from the iterator once the table values run out. If
            // there are no leading intervals and number is 0, no data line is written.
            while (!iterator.Eof)
            {
                WriteMinutenWerte(writer, dt);
                // Each line starts one line duration later; with width 5 that is one hour.
                dt = dt.AddMinutes(dauerProZeile);
            }
        }

        private void WriteMinutenWerte(FortranWriter writer, DateTime dtCurrent)
        {
            writer.A(5, station);
            WriteDate(writer, dtCurrent.Day, dtCurrent.Month, dtCurrent.Year, dtCurrent.Hour, dtCurrent.Minute);
            writer.A(1, " ");
            for (int i = 0; i < intervalleProZeile; i++)
            {
                // Example: 0.125 mm becomes 12.5, which rounds away from zero to 13 and is written
                // as an integer.
                double wert = iterator.Value * Math.Pow(10, Math.Abs(DIMENSION));
                // Rundung
                double gerundet = Math.Round(wert, MidpointRounding.AwayFromZero);
                writer.I(5, (int)gerundet);
                iterator.Next();
            }
            writer.NextLine();
        }

        private void WriteEnd(FortranWriter writer)
        {
            writer.A(5, station);
            // The end line uses day 0, month 0, year 9999 followed by the letter E.
            WriteDate(writer, 0, 0, 9999, 0, 0);
            writer.A(1, $"E");
            writer.Close();
        }

        private void WriteDate(FortranWriter datei, int Day, int Month, int Year, int Hour, int Minute)
        {
            datei.I(2, Day);
            datei.I(2, Month);
            datei.I(4, Year);
            datei.I(2, Hour);
            datei.I(2, Minute);
            // A sixth two-digit field that is always 0.
            datei.I(2, 0);
        }

        /// <summary>
        /// Walks first through the leading empty intervals and then through table entries 1 to
        /// number. It yields 0 for the empty intervals and for any position past the last entry.
        /// </summary>
        private class ModellRegenIterator
        {
            private readonly ModellRegenTabelle tabelle;
            private readonly int number;
            private readonly int emptyIntervalle;
            private int actIntervall = 0;
            private int actNumber = 1;

            public ModellRegenIterator(ModellRegenTabelle tabelle, int number, int emptyIntervalle)
            {
                this.tabelle = tabelle;
                this.number = number;
                this.emptyIntervalle = emptyIntervalle;
            }

            public double Value
            {
                get
                {
                    // The first phase is the leading empty slots before the start minute.
                    if (actIntervall < emptyIntervalle)
                        return 0;
                    // The second phase is the table entries, fetched by their one-based position.
                    if (actNumber <= number)
                    {
                        double wert = 0.0;
                        tabelle.GetWert(actNumber, ref wert);
                        return wert;
                    }
                    return 0;
                }
            }

            public void Next()
            {
                // Advances the empty-slot counter first. Only after that is exhausted does it
                // advance the table position, which stops at number + 1.
                if (actIntervall < emptyIntervalle)
                {
                    actIntervall++;
                }
                else
                {
                    if (actNumber <= number)
                        actNumber++;
                }
            }

            public bool Eof
            {
                // True only when both the empty slots and all table entries have been consumed.
                get { return (actIntervall >= emptyIntervalle) && (actNumber > number); }
            }
        }
    }
}
