/*
 * Maps a rainfall depth to a coloured value class in one of two ways, sharing one static palette.
 * GetColorIntervals picks a fixed table by return period (wkz), then by duration in minutes
 * (dauerstufe), and returns null for any pair it does not know. GetKlasse needs no table: it snaps
 * one value onto a grid whose step widens with the value. The tables start at 0 and end at 999.9,
 * and each class begins where the previous one ends. The grid uses the same step widths as the
 * tables, so grid bounds line up with table bounds.
 */
using System;
using System.Drawing;



namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Holds only static members, so there is nothing to construct and no state is kept between
    /// calls apart from the palette fields.
    /// </summary>
    public class KOSTRAKlassen
    {
        /// <summary>
        /// Tolerance used by GetKlasse: a remainder smaller than this counts as zero, so a value
        /// that is only off a multiple of the step by floating-point error still counts as a class
        /// boundary.
        /// </summary>
        private const double c_epsilon = 1e-08;

        #region Variablen für KOSTRA Farben
        /// <summary>
        /// Shared palette for every table. Each table uses Grey20 for its lowest class (from 0) and
        /// Grey80 for its open top class (to 999.9). The tables pick different subsets in between,
        /// so a colour does not stand for the same depth in every table. Color is a struct, so a
        /// list keeps the colour values it was built with. Reassigning one of these fields affects
        /// only lists built afterwards.
        /// </summary>
        public static Color Grey20 = Color.FromArgb(204, 204, 204);
        public static Color Red4 = Color.FromArgb(139, 0, 0);
        public static Color Red1 = Color.FromArgb(255, 0, 0);
        public static Color IndianRed = Color.FromArgb(205, 92, 92);
        public static Color Coral = Color.FromArgb(255, 127, 80);
        public static Color Orange1 = Color.FromArgb(255, 165, 0);
        public static Color Yellow1 = Color.FromArgb(255, 255, 0);
        public static Color GreenYellow = Color.FromArgb(173, 255, 47);
        public static Color PaleGreen = Color.FromArgb(152, 251, 152);
        public static Color Green1 = Color.FromArgb(0, 255, 0);
        public static Color Green3 = Color.FromArgb(0, 205, 0);
        public static Color MediumTurquoise = Color.FromArgb(72, 209, 204);
        public static Color Cyan1 = Color.FromArgb(0, 255, 255);
        public static Color Azure = Color.FromArgb(0, 127, 255);
        public static Color RoyalBlue = Color.FromArgb(65, 105, 225);
        public static Color Violet = Color.FromArgb(238, 130, 238);
        public static Color DarkViolet = Color.FromArgb(148, 0, 211);
        public static Color Grey80 = Color.FromArgb(51, 51, 51);

        
        #endregion
        /// <summary>
        /// Gibt alle gültigen KOSTRAKlassen für einen bestimmten WKZ-Wiederkehrintervall zurück
        /// </summary>
        /// <param name="dauerstufe">Dauerstufe</param>
        /// <param name="wkz">WKZ-Wiederkehrintervall</param>
        /// <returns>Die passende KOSTRAKlassenListe</returns>
        public static KOSTRAKlassenListe GetColorIntervals(int dauerstufe, int wkz)
        {
            // Only the return periods 1, 2, 5, 10 and 100 have tables. Each helper then switches
            // on the duration and may also return null, so callers must check for null whichever
            // argument is unknown. Example: (60, 5) gives a 10-class list starting with Grey20
            // 0–20, while (720, 2) gives null.
            KOSTRAKlassenListe liste;
            switch (wkz)
            {
                case 1:
                    liste = GetWKZ1Intervals(dauerstufe); break;
                case 2:
                    liste = GetWKZ2Intervals(dauerstufe); break;
                case 5:
                    liste = GetWKZ5Intervals(dauerstufe); break;
                case 10:
                    liste = GetWKZ10Intervals(dauerstufe); break;
                case 100:
                    liste = GetWKZ100Intervals(dauerstufe); break;
                // An unknown return period gives null rather than an empty list or an exception.
                default:
                    return null;
            }   
            // The legend shows the duration and return period the list was made for.
            if (liste != null)
            {
                liste.Dauerstufe = dauerstufe.ToString();
                liste.Wiederkehrzeit = wkz.ToString();
            }
            return liste;
        }

        /// <summary>
        /// Builds a class for a single value without a table. The step width depends on the band
        /// the value falls in: 0.5 up to 12, 1 up to 20, 2 up to 28, 4 up to 40, 5 up to 60, 10 up
        /// to 100, 20 up to 200, 40 up to 400 and 50 above 400. Each band starts on a multiple of
        /// its own step, so the grid matches the table boundaries (for example 200, 240, 280). The
        /// result's colour is always Color.Black.
        /// </summary>
        public static KOSTRAKlasse GetKlasse(double value)
        {
            // Every value lies in one of the bands below, so -1 never remains.
            double intervalSize = -1;

            // Every later band excludes its lower end and includes its upper end, so each value
            // matches exactly one band; the first band also takes values below 0 and the last one
            // values above 400. A band edge such as 12 takes the finer step of the band below (12
            // gives 11.5–12, not 12–13).
            if (value <= 12)
            {
                intervalSize = 0.5;
            }

            if (value > 12 && value <= 20)
            {
                intervalSize = 1;
            }

            if (value > 20 && value <= 28)
            {
                intervalSize = 2;
            }

            if (value > 28 && value <= 40)
            {
                intervalSize = 4;
            }

            if (value > 40 && value <= 60)
            {
                intervalSize = 5;
            }

            if (value > 60 && value <= 100)
            {
                intervalSize = 10;
            }

            if (value > 100 && value <= 200)
            {
                intervalSize = 20;
            }

            // Example: 250 gets step 40. 250 % 40 = 10, so the class is 240–280, the same bounds
            // the tables use there.
            if (value > 200 && value <= 400)
            {
                intervalSize = 40;
            }

            // Values above 400 keep the step of 50.
            if (value > 400)
            {
                intervalSize = 50;
            }

            // The remainder is the distance back to the grid line below. Example: 13.7 with step 1
            // gives rest ≈ 0.7, fromValue ≈ 13 and toValue ≈ 14. Because of floating-point error
            // the bounds can be off in the last digits.
            double rest = value % intervalSize;
            // Below 0 the remainder is negative; one step more gives the grid line below, so -0.3
            // gives -0.5–0.
            if (rest < 0)
            {
                rest += intervalSize;
            }
            // An exact multiple would otherwise open a new class starting at itself. Setting rest
            // to a full step moves it to the class below, where it becomes the upper bound: 14
            // gives 13–14, not 14–15. Zero is excluded by value > 0, so 0 gives 0–0.5.
            if (value > 0 && Math.Abs(rest) < c_epsilon)
            {
                rest = intervalSize;
            }
            // Subtracting the remainder gives the grid line at or below the value, and one step
            // above it gives the upper bound.
            double fromValue = value - rest;
            double toValue = fromValue + intervalSize;
            // Uses the same class type as the tables, but with no palette colour.
            return new KOSTRAKlasse(Color.Black, fromValue, toValue);
        }

        /// <summary>
        /// WKZ 1 Intervalle
        /// </summary>
        private static KOSTRAKlassenListe GetWKZ1Intervals(int dauerstufe)
        {
            // Has the widest set of durations: 5, 15, 60, 720, 1440, 2880 and 4320 minutes. Every
            // call builds a new list, so a caller may change the result without affecting later
            // calls.
            switch (dauerstufe)
            {
                case 5: // Dauerstufe 5min
                    // 11 classes. Grey20 covers 0–3.5, then half-unit steps run up to 8, and above
                    // that everything up to 999.9 is Grey80.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 3.5), 
                        new KOSTRAKlasse(IndianRed, 3.5, 4.0), 
                        new KOSTRAKlasse(Coral, 4.0, 4.5), 
                        new KOSTRAKlasse(Orange1, 4.5, 5.0), 
                        new KOSTRAKlasse(Yellow1, 5.0, 5.5), 
                        new KOSTRAKlasse(PaleGreen, 5.5, 6.0), 
                        new KOSTRAKlasse(Green3, 6.0, 6.5), 
                        new KOSTRAKlasse(Cyan1, 6.5, 7.0), 
                        new KOSTRAKlasse(RoyalBlue, 7.0, 7.5), 
                        new KOSTRAKlasse(DarkViolet, 7.5, 8.0), 
                        new KOSTRAKlasse(Grey80, 8.0, 999.9)};
                case 15: // Dauerstufe 15min
                    // Half-unit steps up to 12, then whole-unit steps up to 15. The classes stay
                    // contiguous when the width changes.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 8.0), 
                        new KOSTRAKlasse(IndianRed, 8.0, 8.5), 
                        new KOSTRAKlasse(Coral, 8.5, 9.0), 
                        new KOSTRAKlasse(Orange1, 9.0, 9.5), 
                        new KOSTRAKlasse(Yellow1, 9.5, 10.0), 
                        new KOSTRAKlasse(GreenYellow, 10.0, 10.5), 
                        new KOSTRAKlasse(PaleGreen, 10.5, 11.0), 
                        new KOSTRAKlasse(Green1, 11.0, 11.5), 
                        new KOSTRAKlasse(Green3, 11.5, 12.0), 
                        new KOSTRAKlasse(Cyan1, 12.0, 13.0), 
                        new KOSTRAKlasse(RoyalBlue, 13.0, 14.0), 
                        new KOSTRAKlasse(DarkViolet, 14.0, 15.0), 
                        new KOSTRAKlasse(Grey80, 15.0, 999.9)};
                case 60: // Dauerstufe 60min
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0.0, 13.0), 
                        new KOSTRAKlasse(IndianRed, 13.0, 14.0), 
                        new KOSTRAKlasse(Coral, 14.0, 15.0), 
                        new KOSTRAKlasse(Orange1, 15.0, 16.0), 
                        new KOSTRAKlasse(Yellow1, 16.0, 17.0), 
                        new KOSTRAKlasse(PaleGreen, 17.0, 18.0), 
                        new KOSTRAKlasse(Green3, 18.0, 19.0), 
                        new KOSTRAKlasse(Cyan1, 19.0, 20.0), 
                        new KOSTRAKlasse(RoyalBlue, 20.0, 22.0), 
                        new KOSTRAKlasse(DarkViolet, 22.0, 24.0), 
                        new KOSTRAKlasse(Grey80, 24.0, 999.9)};
                case 720: // Dauerstufe 720min
                    // From here the steps widen within one table: 2, then 4, then 5, then 10. This
                    // follows the same widening seen in GetKlasse.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0.0, 22.0), 
                        new KOSTRAKlasse(IndianRed, 22.0, 24.0), 
                        new KOSTRAKlasse(Coral, 24.0, 26.0), 
                        new KOSTRAKlasse(Orange1, 26.0, 28.0), 
                        new KOSTRAKlasse(Yellow1, 28.0, 32.0), 
                        new KOSTRAKlasse(GreenYellow, 32.0, 36.0), 
                        new KOSTRAKlasse(PaleGreen, 36.0, 40.0), 
                        new KOSTRAKlasse(Green1, 40.0, 45.0), 
                        new KOSTRAKlasse(Green3, 45.0, 50.0), 
                        new KOSTRAKlasse(Cyan1, 50.0, 55.0), 
                        new KOSTRAKlasse(RoyalBlue, 55.0, 60.0), 
                        new KOSTRAKlasse(DarkViolet, 60.0, 70.0), 
                        new KOSTRAKlasse(Grey80, 70.0, 999.9)};
                case 1440: // Dauerstufe 1440min
                    // 15 classes. This is the first table to use MediumTurquoise and Azure, so the
                    // longer durations here get more colours between the grey ends.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0.0, 24.0), 
                        new KOSTRAKlasse(IndianRed, 24.0, 26.0), 
                        new KOSTRAKlasse(Coral, 26.0, 28.0), 
                        new KOSTRAKlasse(Orange1, 28.0, 32.0), 
                        new KOSTRAKlasse(Yellow1, 32.0, 36.0), 
                        new KOSTRAKlasse(GreenYellow, 36.0, 40.0), 
                        new KOSTRAKlasse(PaleGreen, 40.0, 45.0), 
                        new KOSTRAKlasse(Green1, 45.0, 50.0), 
                        new KOSTRAKlasse(Green3, 50.0, 55.0), 
                        new KOSTRAKlasse(MediumTurquoise, 55.0, 60.0), 
                        new KOSTRAKlasse(Cyan1, 60.0, 70.0), 
                        new KOSTRAKlasse(Azure, 70.0, 80.0), 
                        new KOSTRAKlasse(RoyalBlue, 80.0, 90.0), 
                        new KOSTRAKlasse(DarkViolet, 90.0, 100.0), 
                        new KOSTRAKlasse(Grey80, 100.0, 999.9)};
                case 2880: // Dauerstufe 2880min
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0.0, 28.0), 
                        new KOSTRAKlasse(IndianRed, 28.0, 32.0), 
                        new KOSTRAKlasse(Coral, 32.0, 36.0), 
                        new KOSTRAKlasse(Orange1, 36.0, 40.0), 
                        new KOSTRAKlasse(Yellow1, 40.0, 45.0), 
                        new KOSTRAKlasse(GreenYellow, 45.0, 50.0), 
                        new KOSTRAKlasse(PaleGreen, 50.0, 55.0), 
                        new KOSTRAKlasse(Green1, 55.0, 60.0), 
                        new KOSTRAKlasse(Green3, 60.0, 70.0), 
                        new KOSTRAKlasse(MediumTurquoise, 70.0, 80.0), 
                        new KOSTRAKlasse(Cyan1, 80.0, 90.0), 
                        new KOSTRAKlasse(Azure, 90.0, 100.0), 
                        new KOSTRAKlasse(RoyalBlue, 100.0, 120.0), 
                        new KOSTRAKlasse(DarkViolet, 120.0, 140.0), 
                        new KOSTRAKlasse(Grey80, 140.0, 999.9)};
                case 4320: // Dauerstufe 4320min
                    // The lowest class is 0–32 here, against 0–3.5 for 5 minutes. Longer durations
                    // move the whole scale upward.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0.0, 32.0), 
                        new KOSTRAKlasse(IndianRed, 32.0, 36.0), 
                        new KOSTRAKlasse(Coral, 36.0, 40.0), 
                        new KOSTRAKlasse(Orange1, 40.0, 45.0), 
                        new KOSTRAKlasse(Yellow1, 45.0, 50.0), 
                        new KOSTRAKlasse(GreenYellow, 50.0, 55.0), 
                        new KOSTRAKlasse(PaleGreen, 55.0, 60.0), 
                        new KOSTRAKlasse(Green1, 60.0, 70.0), 
                        new KOSTRAKlasse(Green3, 70.0, 80.0), 
                        new KOSTRAKlasse(MediumTurquoise, 80.0, 90.0), 
                        new KOSTRAKlasse(Cyan1, 90.0, 100.0), 
                        new KOSTRAKlasse(Azure, 100.0, 120.0), 
                        new KOSTRAKlasse(RoyalBlue, 120.0, 140.0), 
                        new KOSTRAKlasse(DarkViolet, 140.0, 160.0), 
                        new KOSTRAKlasse(Grey80, 160.0, 999.9)};
                // A duration not listed above, such as 10, gives null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// WKZ 2 Intervalle
        /// </summary>
        private static KOSTRAKlassenListe GetWKZ2Intervals(int dauerstufe)
        {
            // Only 15 and 60 minutes have tables for this return period. Every other duration
            // falls through to null.
            switch (dauerstufe)
            {
                case 15: // Dauerstufe 15min
                    // 13 classes with half-unit steps from 10 to 12, then whole units up to 19.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 10), 
                        new KOSTRAKlasse(IndianRed, 10, 10.5), 
                        new KOSTRAKlasse(Coral, 10.5, 11), 
                        new KOSTRAKlasse(Orange1, 11, 11.5), 
                        new KOSTRAKlasse(Yellow1, 11.5, 12), 
                        new KOSTRAKlasse(GreenYellow, 12, 13), 
                        new KOSTRAKlasse(PaleGreen, 13, 14), 
                        new KOSTRAKlasse(Green1, 14, 15), 
                        new KOSTRAKlasse(Green3, 15, 16), 
                        new KOSTRAKlasse(Cyan1, 16, 17), 
                        new KOSTRAKlasse(RoyalBlue, 17, 18), 
                        new KOSTRAKlasse(DarkViolet, 18, 19), 
                        new KOSTRAKlasse(Grey80, 19, 999.9)};
                case 60: // Dauerstufe 60min
                    // Widths change from 1 to 2 at 20 and to 4 at 28, matching the grid steps used
                    // by GetKlasse.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 16), 
                        new KOSTRAKlasse(IndianRed, 16, 17), 
                        new KOSTRAKlasse(Coral, 17, 18), 
                        new KOSTRAKlasse(Orange1, 18, 19), 
                        new KOSTRAKlasse(Yellow1, 19, 20), 
                        new KOSTRAKlasse(PaleGreen, 20, 22), 
                        new KOSTRAKlasse(Green3, 22, 24), 
                        new KOSTRAKlasse(Cyan1, 24, 26), 
                        new KOSTRAKlasse(RoyalBlue, 26, 28), 
                        new KOSTRAKlasse(DarkViolet, 28, 32), 
                        new KOSTRAKlasse(Grey80, 32, 999.9)};
                default:
                    // Any duration other than 15 or 60 gives null.
                    return null;
            }
        }

        /// <summary>
        /// WKZ 5 Intervalle
        /// </summary>
        private static KOSTRAKlassenListe GetWKZ5Intervals(int dauerstufe)
        {
            // Like the previous helper, this one covers only 15 and 60 minutes.
            switch (dauerstufe)
            {
                case 15: // Dauerstufe 15min
                    // 13 classes. After Grey20 for 0–12 come whole-unit steps up to 20, then steps
                    // of 2 up to 26.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 12), 
                        new KOSTRAKlasse(IndianRed, 12, 13), 
                        new KOSTRAKlasse(Coral, 13, 14), 
                        new KOSTRAKlasse(Orange1, 14, 15), 
                        new KOSTRAKlasse(Yellow1, 15, 16), 
                        new KOSTRAKlasse(GreenYellow, 16, 17), 
                        new KOSTRAKlasse(PaleGreen, 17, 18), 
                        new KOSTRAKlasse(Green1, 18, 19), 
                        new KOSTRAKlasse(Green3, 19, 20), 
                        new KOSTRAKlasse(Cyan1, 20, 22), 
                        new KOSTRAKlasse(RoyalBlue, 22, 24), 
                        new KOSTRAKlasse(DarkViolet, 24, 26), 
                        new KOSTRAKlasse(Grey80, 26, 999.9)};
                case 60:
                    // Only 10 classes, and Coral is not used. Neighbouring tables therefore do not
                    // give the same colour to the same class position.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 20), 
                        new KOSTRAKlasse(IndianRed, 20, 22), 
                        new KOSTRAKlasse(Orange1, 22, 24), 
                        new KOSTRAKlasse(Yellow1, 24, 26), 
                        new KOSTRAKlasse(PaleGreen, 26, 28), 
                        new KOSTRAKlasse(Green3, 28, 32), 
                        new KOSTRAKlasse(Cyan1, 32, 36), 
                        new KOSTRAKlasse(RoyalBlue, 36, 40), 
                        new KOSTRAKlasse(DarkViolet, 40, 45), 
                        new KOSTRAKlasse(Grey80, 45, 999.9)};
                default:
                    // Any duration other than 15 or 60 gives null.
                    return null;
            }
        }

        /// <summary>
        /// WKZ 10 Intervalle
        /// </summary>
        private static KOSTRAKlassenListe GetWKZ10Intervals(int dauerstufe)
        {
            // Covers 15, 60, 720, 1440, 2880 and 4320 minutes, but not 5.
            switch (dauerstufe)
            {
                case 15: // Dauerstufe 15min
                    // This is the first return period to use Violet, which is placed between
                    // RoyalBlue and DarkViolet.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 14), 
                        new KOSTRAKlasse(IndianRed, 14, 15), 
                        new KOSTRAKlasse(Orange1, 15, 16), 
                        new KOSTRAKlasse(Yellow1, 16, 17), 
                        new KOSTRAKlasse(PaleGreen, 17, 18), 
                        new KOSTRAKlasse(Green3, 18, 19), 
                        new KOSTRAKlasse(MediumTurquoise, 19, 20), 
                        new KOSTRAKlasse(Cyan1, 20, 22), 
                        new KOSTRAKlasse(Azure, 22, 24), 
                        new KOSTRAKlasse(RoyalBlue, 24, 26), 
                        new KOSTRAKlasse(Violet, 26, 28), 
                        new KOSTRAKlasse(DarkViolet, 28, 32), 
                        new KOSTRAKlasse(Grey80, 32, 999.9)
                    };
                case 60: // Dauerstufe 60min
                    // Only 9 classes. After IndianRed the table goes straight to Yellow1, with no
                    // Orange1 or Coral.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 24), 
                        new KOSTRAKlasse(IndianRed, 24, 26), 
                        new KOSTRAKlasse(Yellow1, 26, 28), 
                        new KOSTRAKlasse(PaleGreen, 28, 32), 
                        new KOSTRAKlasse(Green3, 32, 36), 
                        new KOSTRAKlasse(Cyan1, 36, 40), 
                        new KOSTRAKlasse(RoyalBlue, 40, 45), 
                        new KOSTRAKlasse(DarkViolet, 45, 50), 
                        new KOSTRAKlasse(Grey80, 50, 999.9)
                    };
                case 720: // Dauerstufe 720min
                    // 12 classes with steps of 4, 5, 10 and 20 as the depth grows, and an open top
                    // class from 120.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 36), 
                        new KOSTRAKlasse(IndianRed, 36, 40), 
                        new KOSTRAKlasse(Orange1, 40, 45), 
                        new KOSTRAKlasse(Yellow1, 45, 50), 
                        new KOSTRAKlasse(PaleGreen, 50, 55), 
                        new KOSTRAKlasse(Green3, 55, 60), 
                        new KOSTRAKlasse(Cyan1, 60, 70), 
                        new KOSTRAKlasse(Azure, 70, 80), 
                        new KOSTRAKlasse(RoyalBlue, 80, 90), 
                        new KOSTRAKlasse(Violet, 90, 100), 
                        new KOSTRAKlasse(DarkViolet, 100, 120), 
                        new KOSTRAKlasse(Grey80, 120, 999.9)
                    };
                case 1440: // Dauerstufe 1440min
                    // Grey20 takes 0–40 and the last bounded class ends at 160, where the open top
                    // class begins.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 40), 
                        new KOSTRAKlasse(IndianRed, 40, 45), 
                        new KOSTRAKlasse(Orange1, 45, 50), 
                        new KOSTRAKlasse(Yellow1, 50, 55), 
                        new KOSTRAKlasse(PaleGreen, 55, 60), 
                        new KOSTRAKlasse(Green3, 60, 70), 
                        new KOSTRAKlasse(MediumTurquoise, 70, 80), 
                        new KOSTRAKlasse(Cyan1, 80, 90), 
                        new KOSTRAKlasse(Azure, 90, 100), 
                        new KOSTRAKlasse(RoyalBlue, 100, 120), 
                        new KOSTRAKlasse(Violet, 120, 140), 
                        new KOSTRAKlasse(DarkViolet, 140, 160), 
                        new KOSTRAKlasse(Grey80, 160, 999.9)
                    };
                case 2880: // Dauerstufe 2880min
                    // Class widths reach 20 (from 100 to 200), and the open top class starts at
                    // 200.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 50), 
                        new KOSTRAKlasse(IndianRed, 50, 55), 
                        new KOSTRAKlasse(Orange1, 55, 60), 
                        new KOSTRAKlasse(Yellow1, 60, 70), 
                        new KOSTRAKlasse(PaleGreen, 70, 80), 
                        new KOSTRAKlasse(Green3, 80, 90), 
                        new KOSTRAKlasse(MediumTurquoise, 90, 100), 
                        new KOSTRAKlasse(Cyan1, 100, 120), 
                        new KOSTRAKlasse(Azure, 120, 140), 
                        new KOSTRAKlasse(RoyalBlue, 140, 160), 
                        new KOSTRAKlasse(Violet, 160, 180), 
                        new KOSTRAKlasse(DarkViolet, 180, 200), 
                        new KOSTRAKlasse(Grey80, 200, 999.9)
                    };
                case 4320: // Dauerstufe 4320min
                    // The 14 classes start the same way as the 2880-minute table up to 80. The
                    // widest class is DarkViolet at 200–240.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 50), 
                        new KOSTRAKlasse(IndianRed, 50, 55), 
                        new KOSTRAKlasse(Orange1, 55, 60), 
                        new KOSTRAKlasse(Yellow1, 60, 70), 
                        new KOSTRAKlasse(PaleGreen, 70, 80), 
                        new KOSTRAKlasse(Green1, 80, 90), 
                        new KOSTRAKlasse(Green3, 90, 100), 
                        new KOSTRAKlasse(MediumTurquoise, 100, 120), 
                        new KOSTRAKlasse(Cyan1, 120, 140), 
                        new KOSTRAKlasse(Azure, 140, 160), 
                        new KOSTRAKlasse(RoyalBlue, 160, 180), 
                        new KOSTRAKlasse(Violet, 180, 200), 
                        new KOSTRAKlasse(DarkViolet, 200, 240), 
                        new KOSTRAKlasse(Grey80, 240, 999.9)
                    };
                default:
                    // Durations outside the six listed give null.
                    return null;
            }
        }

        /// <summary>
        /// WKZ 100 Intervalle
        /// </summary>
        private static KOSTRAKlassenListe GetWKZ100Intervals(int dauerstufe)
        {
            // Covers all seven durations, from 5 to 4320 minutes.
            switch (dauerstufe)
            {
                case 5: // Dauerstufe 5min
                    // 17 classes, the most of any table. It is also the only table that uses Red4,
                    // placed between Grey20 and IndianRed.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 11), 
                        new KOSTRAKlasse(Red4, 11, 11.5), 
                        new KOSTRAKlasse(IndianRed, 11.5, 12), 
                        new KOSTRAKlasse(Coral, 12, 13), 
                        new KOSTRAKlasse(Orange1, 13, 14), 
                        new KOSTRAKlasse(Yellow1, 14, 15), 
                        new KOSTRAKlasse(GreenYellow, 15, 16), 
                        new KOSTRAKlasse(PaleGreen, 16, 17), 
                        new KOSTRAKlasse(Green1, 17, 18), 
                        new KOSTRAKlasse(Green3, 18, 19), 
                        new KOSTRAKlasse(MediumTurquoise, 19, 20), 
                        new KOSTRAKlasse(Cyan1, 20, 22), 
                        new KOSTRAKlasse(Azure, 22, 24), 
                        new KOSTRAKlasse(RoyalBlue, 24, 26), 
                        new KOSTRAKlasse(Violet, 26, 28), 
                        new KOSTRAKlasse(DarkViolet, 28, 32), 
                        new KOSTRAKlasse(Grey80, 32, 999.9)
                    };
                case 15: // Dauerstufe 15min
                    // The bounds and colours here are the same as in the 60-minute table for
                    // return period 5: 10 classes from 0–20 up to an open top class from 45.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 20), 
                        new KOSTRAKlasse(IndianRed, 20, 22), 
                        new KOSTRAKlasse(Orange1, 22, 24), 
                        new KOSTRAKlasse(Yellow1, 24, 26), 
                        new KOSTRAKlasse(PaleGreen, 26, 28), 
                        new KOSTRAKlasse(Green3, 28, 32), 
                        new KOSTRAKlasse(Cyan1, 32, 36), 
                        new KOSTRAKlasse(RoyalBlue, 36, 40), 
                        new KOSTRAKlasse(DarkViolet, 40, 45), 
                        new KOSTRAKlasse(Grey80, 45, 999.9)
                    };
                case 60: // Dauerstufe 60min
                    // Grey20 covers 0–32. Steps then run 4, 5 and 10 up to the open top class from
                    // 80.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 32), 
                        new KOSTRAKlasse(IndianRed, 32, 36), 
                        new KOSTRAKlasse(Orange1, 36, 40), 
                        new KOSTRAKlasse(Yellow1, 40, 45), 
                        new KOSTRAKlasse(PaleGreen, 45, 50), 
                        new KOSTRAKlasse(Green3, 50, 55), 
                        new KOSTRAKlasse(Cyan1, 55, 60), 
                        new KOSTRAKlasse(RoyalBlue, 60, 70), 
                        new KOSTRAKlasse(DarkViolet, 70, 80), 
                        new KOSTRAKlasse(Grey80, 80, 999.9)
                    };
                case 720: // Dauerstufe 720min
                    // 12 classes. Steps of 5 and 10 give way to steps of 20 from 100.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 50), 
                        new KOSTRAKlasse(IndianRed, 50, 55), 
                        new KOSTRAKlasse(Orange1, 55, 60), 
                        new KOSTRAKlasse(Yellow1, 60, 70), 
                        new KOSTRAKlasse(PaleGreen, 70, 80), 
                        new KOSTRAKlasse(Green3, 80, 90), 
                        new KOSTRAKlasse(Cyan1, 90, 100), 
                        new KOSTRAKlasse(Azure, 100, 120), 
                        new KOSTRAKlasse(RoyalBlue, 120, 140), 
                        new KOSTRAKlasse(Violet, 140, 160), 
                        new KOSTRAKlasse(DarkViolet, 160, 180), 
                        new KOSTRAKlasse(Grey80, 180, 999.9)
                    };
                case 1440: // Dauerstufe 1440min
                    // The widest bounded class is 200–240, a step of 40, which matches GetKlasse's
                    // step for values above 200.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 55), 
                        new KOSTRAKlasse(IndianRed, 55, 60), 
                        new KOSTRAKlasse(Orange1, 60, 70), 
                        new KOSTRAKlasse(Yellow1, 70, 80), 
                        new KOSTRAKlasse(PaleGreen, 80, 90), 
                        new KOSTRAKlasse(Green3, 90, 100), 
                        new KOSTRAKlasse(MediumTurquoise, 100, 120), 
                        new KOSTRAKlasse(Cyan1, 120, 140), 
                        new KOSTRAKlasse(Azure, 140, 160), 
                        new KOSTRAKlasse(RoyalBlue, 160, 180), 
                        new KOSTRAKlasse(Violet, 180, 200), 
                        new KOSTRAKlasse(DarkViolet, 200, 240), 
                        new KOSTRAKlasse(Grey80, 240, 999.9)
                    };
                case 2880: // Dauerstufe 2880min
                    // The open top class starts at 280. Grey20 alone spans 0–70.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 70), 
                        new KOSTRAKlasse(IndianRed, 70, 80), 
                        new KOSTRAKlasse(Orange1, 80, 90), 
                        new KOSTRAKlasse(Yellow1, 90, 100), 
                        new KOSTRAKlasse(PaleGreen, 100, 120), 
                        new KOSTRAKlasse(Green3, 120, 140), 
                        new KOSTRAKlasse(Cyan1, 140, 160), 
                        new KOSTRAKlasse(Azure, 160, 180), 
                        new KOSTRAKlasse(RoyalBlue, 180, 200), 
                        new KOSTRAKlasse(Violet, 200, 240), 
                        new KOSTRAKlasse(DarkViolet, 240, 280), 
                        new KOSTRAKlasse(Grey80, 280, 999.9)
                    };
                case 4320: // Dauerstufe 4320min
                    // The highest bounded class of any table is here: DarkViolet at 280–320.
                    return new KOSTRAKlassenListe() { 
                        new KOSTRAKlasse(Grey20, 0, 70), 
                        new KOSTRAKlasse(IndianRed, 70, 80), 
                        new KOSTRAKlasse(Orange1, 80, 90), 
                        new KOSTRAKlasse(Yellow1, 90, 100), 
                        new KOSTRAKlasse(PaleGreen, 100, 120), 
                        new KOSTRAKlasse(Green3, 120, 140), 
                        new KOSTRAKlasse(MediumTurquoise, 140, 160), 
                        new KOSTRAKlasse(Cyan1, 160, 180), 
                        new KOSTRAKlasse(Azure, 180, 200), 
                        new KOSTRAKlasse(RoyalBlue, 200, 240), 
                        new KOSTRAKlasse(Violet, 240, 280), 
                        new KOSTRAKlasse(DarkViolet, 280, 320), 
                        new KOSTRAKlasse(Grey80, 320, 999.9)
                    };
                default:
                    // Any duration outside the seven listed gives null.
                    return null;
            }   
        }
    }
}
