/*
 * Holds one grid of heavy-rainfall base values and hands out cells from it. InitGrunddaten must
 * run before any lookup: in the demo edition it fills every cell with generated values, and
 * otherwise it reads one semicolon-separated line per cell from a fixed data file.
 * GetZelleGrunddaten returns the stored cell object after resetting it and setting its source and
 * class factor. It applies class factors only for one calculation procedure.
 * GetKartenMittelwerteForCell reads the per-cell mean values built during loading.
 */
using System.Collections.Generic;
using System.Globalization;
using Evdania.IO;
using Evdania.Kostra.KostraSOLNEREX.Properties;

namespace Evdania.Kostra.KostraSOLNEREX
{
    using global::KostraSOLNEREX.Data;
    using Data = global::KostraSOLNEREX.Data;

    public class GrunddatenManager
    {
        /// <summary>
        /// Created on first access of Instance and then reused, so every caller shares one grid.
        /// </summary>
        private static GrunddatenManager _instance;

        /// <summary>
        /// Relative path, so the file is looked up relative to the process working directory.
        /// </summary>
        private const string _filePathGrundwertzellen2010 = "Daten/Grunddaten_reduziert_KOSTRA_SOLNEREX_2010R_evdania.csv";

        public static GrunddatenManager Instance => _instance ?? (_instance = new GrunddatenManager());

        /// <summary>
        /// Die Datenstruktur für die Grundwertdaten der Zellen auf dem Deutschland-Gitter.
        /// 78 Spalten, 106 Zeilen
        /// 
        /// Pro Grundwertzelle wird ein Objekt der Grunddaten angelegt.
        /// </summary>
        private readonly Data.Grunddaten[,] _grunddaten = new Data.Grunddaten[KostraRasterShape.AnzahlSpalten, KostraRasterShape.AnzahlZeilen];

        private GrunddatenManager()
        {
        }

        /// <summary>
        /// Gives every cell in both dimensions a Grunddaten object, so in the demo edition no
        /// lookup meets an empty slot.
        /// </summary>
        private void SetupMockDemoData()
        {
            // Demo-Daten für alle Zellen
            for (int i = 0; i < _grunddaten.GetLength(0); i++)
            {
                for (int j = 0; j < _grunddaten.GetLength(1); j++)
                {
                    _grunddaten[i, j] = new Data.Grunddaten(i, j);
                    _grunddaten[i, j].SetDemoData();
                }
            }
        }

        public void InitGrunddaten()
        {
            // The demo edition never opens the data file, so it runs without it.
            if (Data.LizenzManager.Instance.IsDemo)
            {
                SetupMockDemoData();
                return;
            }

            try
            {
                // Fields are separated by semicolons and decimals use a comma, so a value written
                // as 12,5 is read as 12.5.
                CSVReader reader = new CSVReader(_filePathGrundwertzellen2010);
                reader.Separator = BaseCSVReader.SeparatorType.Semicolon;
                reader.Numberformat = new NumberFormatInfo { NumberDecimalSeparator = "," };
                // The reader is advanced once before the loop and again at the end of each pass,
                // so each pass reads the fields of one line in order.
                reader.NextLine();
                while (!reader.EOF)
                {
                    // Each line starts with two integers, column then row, and they pick the grid
                    // slot. A second line with the same pair replaces the first one's cell. A cell
                    // with no line stays null, and GetZelleGrunddaten then throws
                    // NullReferenceException for it.
                    int spalte = reader.ReadInt32();
                    int zeile = reader.ReadInt32();

                    // Next come 24 pairs of a value and its maximum, for each duration and return
                    // period in a fixed order. The order of these reads must match the column
                    // order of the file exactly, because the fields are read by position alone.
                    double k5d1 = reader.ReadDouble();
                    double k5d1_max = reader.ReadDouble();
                    double k5d100 = reader.ReadDouble();
                    double k5d100_max = reader.ReadDouble();
                    double k15d1 = reader.ReadDouble();
                    double k15d1_max = reader.ReadDouble();
                    double k15d2 = reader.ReadDouble();
                    double k15d2_max = reader.ReadDouble();
                    double k15d5 = reader.ReadDouble();
                    double k15d5_max = reader.ReadDouble();
                    double k15d10 = reader.ReadDouble();
                    double k15d10_max = reader.ReadDouble();
                    double k15d100 = reader.ReadDouble();
                    double k15d100_max = reader.ReadDouble();
                    double k60d1 = reader.ReadDouble();
                    double k60d1_max = reader.ReadDouble();
                    double k60d2 = reader.ReadDouble();
                    double k60d2_max = reader.ReadDouble();
                    double k60d5 = reader.ReadDouble();
                    double k60d5_max = reader.ReadDouble();
                    double k60d10 = reader.ReadDouble();
                    double k60d10_max = reader.ReadDouble();
                    double k60d100 = reader.ReadDouble();
                    double k60d100_max = reader.ReadDouble();
                    double k720d1 = reader.ReadDouble();
                    double k720d1_max = reader.ReadDouble();
                    double k720d10 = reader.ReadDouble();
                    double k720d10_max = reader.ReadDouble();
                    double k720d100 = reader.ReadDouble();
                    double k720d100_max = reader.ReadDouble();
                    double k1440d1 = reader.ReadDouble();
                    double k1440d1_max = reader.ReadDouble();
                    double k1440d10 = reader.ReadDouble();
                    double k1440d10_max = reader.ReadDouble();
                    double k1440d100 = reader.ReadDouble();
                    double k1440d100_max = reader.ReadDouble();
                    double k2880d1 = reader.ReadDouble();
                    double k2880d1_max = reader.ReadDouble();
                    double k2880d10 = reader.ReadDouble();
                    double k2880d10_max = reader.ReadDouble();
                    double k2880d100 = reader.ReadDouble();
                    double k2880d100_max = reader.ReadDouble();
                    double k4320d1 = reader.ReadDouble();
                    double k4320d1_max = reader.ReadDouble();
                    double k4320d10 = reader.ReadDouble();
                    double k4320d10_max = reader.ReadDouble();
                    double k4320d100 = reader.ReadDouble();
                    double k4320d100_max = reader.ReadDouble();
                    // The last eight fields are extra values. The odd-numbered ones go with return
                    // period 1 and the even-numbered ones with return period 100 in the
                    // constructor below.
                    double zusatzwert1 = reader.ReadDouble();
                    double zusatzwert2 = reader.ReadDouble();
                    double zusatzwert3 = reader.ReadDouble();
                    double zusatzwert4 = reader.ReadDouble();
                    double zusatzwert5 = reader.ReadDouble();
                    double zusatzwert6 = reader.ReadDouble();
                    double zusatzwert7 = reader.ReadDouble();
                    double zusatzwert8 = reader.ReadDouble();

                    // Keyed by duration and return period, each entry holds the mean of a value
                    // and its maximum. For example, 10.0 and 12.0 give 11.0. The 24 keys are all
                    // distinct, so Add never meets a duplicate.
                    var _kartenMittelwerte = new Dictionary<KostraKartenMittelWerteKey, double>();
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(5, 1), (k5d1 + k5d1_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(5, 100), (k5d100 + k5d100_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(15, 1), (k15d1 + k15d1_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(15, 2), (k15d2 + k15d2_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(15, 5), (k15d5 + k15d5_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(15, 10), (k15d10 + k15d10_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(15, 100), (k15d100 + k15d100_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(60, 1), (k60d1 + k60d1_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(60, 2), (k60d2 + k60d2_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(60, 5), (k60d5 + k60d5_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(60, 10), (k60d10 + k60d10_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(60, 100), (k60d100 + k60d100_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(720, 1), (k720d1 + k720d1_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(720, 10), (k720d10 + k720d10_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(720, 100), (k720d100 + k720d100_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(1440, 1), (k1440d1 + k1440d1_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(1440, 10), (k1440d10 + k1440d10_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(1440, 100), (k1440d100 + k1440d100_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(2880, 1), (k2880d1 + k2880d1_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(2880, 10), (k2880d10 + k2880d10_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(2880, 100), (k2880d100 + k2880d100_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(4320, 1), (k4320d1 + k4320d1_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(4320, 10), (k4320d10 + k4320d10_max) / 2.0);
                    _kartenMittelwerte.Add(new KostraKartenMittelWerteKey(4320, 100), (k4320d100 + k4320d100_max) / 2.0);

                    // Only durations 15, 60, 1440 and 4320 at return periods 1 and 100 go in as
                    // value/max arrays, each with its four extra values. The other durations reach
                    // the cell only through the mean dictionary.
                    _grunddaten[spalte, zeile] = new Data.Grunddaten(
                        spalte,
                        zeile,
                        new double[] { k15d1, k15d1_max, k60d1, k60d1_max, k1440d1, k1440d1_max, k4320d1, k4320d1_max },
                        new double[] { zusatzwert1, zusatzwert3, zusatzwert5, zusatzwert7 },
                        new double[] { k15d100, k15d100_max, k60d100, k60d100_max, k1440d100, k1440d100_max, k4320d100, k4320d100_max },
                        new double[] { zusatzwert2, zusatzwert4, zusatzwert6, zusatzwert8 },
                        _kartenMittelwerte
                    );

                    reader.NextLine();
                }
            }
            catch
            {
                // Any read or parse error goes to the caller unchanged. Cells stored before the
                // failing line stay filled and later ones stay empty.
                throw;
            }
        }

        public Data.Grunddaten GetZelleGrunddaten(Data.GrundSchluessel grundSchluessel)
        {
            // Takes the calculation procedure from the user settings current at the time of the
            // call.
            return GetZelleGrunddaten(grundSchluessel, Settings.Default.KOSTRABerechnungsverfahren);
        }

        public Data.Grunddaten GetZelleGrunddaten(Data.GrundSchluessel gs, Data.EKOSTRABerechnungsverfahren verfahren)
        {
            // Returns the stored instance itself, not a copy. The changes below are therefore seen
            // by every earlier caller holding this cell.
            Data.Grunddaten daten = _grunddaten[gs.Spalte, gs.Zeile];
            // Runs on every call before the key's source and class factor are written, and before
            // any factor is applied.
            daten.ResetToSOLNEREXVorgaben();
            daten.GrundwertSource = gs.GrundwertSource;
            daten.Klassenfaktor = gs.Klassenfaktor;

            // Class factors are applied only when both conditions hold. With the whole-country
            // source, or with any other procedure, the cell keeps the reset values.
            if (      verfahren == Data.EKOSTRABerechnungsverfahren.REGLWKNW2005_A3
                && gs.GrundwertSource != Data.EKOSTRAGrundwertSource.GW_SOLNEREX_GANZES_DLAND
                )
            {
                daten.ApplyKlassenfaktoren();
            }
            return daten;
        }

        /// <summary>
        /// Takes the same column and row order as the grid. dauer and wkz must form one of the 24
        /// keys built during loading, or the lookup is left to GetKartenKlassenMittelwert.
        /// </summary>
        public double GetKartenMittelwerteForCell(int spalte, int zeile, int dauer, int wkz)
        {
            return _grunddaten[spalte, zeile].GetKartenKlassenMittelwert(dauer, wkz);
        }
    }
}
