/*
 * Builds colour-band tables for one pair of selector values. The constructor stores a dauerstufe
 * and a wkz. GetColorIntervals switches on wkz to pick one of five GetWKZ…Intervals methods, and
 * that method switches on dauerstufe and returns a new KOSTRAColorList of KOSTRAColorInterval
 * entries. Every table runs upward from 0.0 to 999.9 in bands that touch end to end, always
 * opening with Grey20 and closing with Grey80, with reds and yellows in the lower bands and blues
 * and violets in the upper ones. Only some wkz and dauerstufe pairs have a table; every other pair
 * yields null, so callers must check the result before using it.
 */
using System.Drawing;


namespace Evdania.Kostra.KostraSOLNEREX
{
    /// <summary>
    /// The only state is the two selectors. No table is cached, so every call to a Get method
    /// builds and returns a new list that the caller can change without affecting later calls.
    /// </summary>
    public class KOSTRAKarteColorManager
    {
        /// <summary>
        /// Lowest band of every table, always starting at 0.0. All values under that table's first
        /// real threshold share this light grey, so the threshold differs per table, for example
        /// 3.5 for wkz 1 with dauerstufe 5 and 80.0 for wkz 100 with dauerstufe 4320.
        /// </summary>
        public static Color Grey20          = Color.FromArgb( 204, 204, 204);
        /// <summary>
        /// The colour fields are public, static and not readonly, and each table reads them at the
        /// moment it is built. Since Color is a struct, a later reassignment shows up in every list
        /// created afterwards but not in lists already returned.
        /// </summary>
        public static Color Red4            = Color.FromArgb( 139,   0,   0);
        /// <summary>
        /// Red1 appears only in the wkz 1 tables for dauerstufe 720 and 1440 and in the wkz 100
        /// table for dauerstufe 5, each time as the band directly above Grey20.
        /// </summary>
        public static Color Red1            = Color.FromArgb( 255,   0,   0);
        public static Color IndianRed       = Color.FromArgb( 205,  92,  92);
        public static Color Coral           = Color.FromArgb( 255, 127,  80);
        /// <summary>
        /// Not every colour appears in every table. Shorter tables skip some, for example wkz 1
        /// with dauerstufe 5 has no Orange1, PaleGreen, RoyalBlue or Violet, so a colour does not
        /// hold the same band position from one table to another.
        /// </summary>
        public static Color Orange1         = Color.FromArgb( 255, 165,   0);
        public static Color Yellow1         = Color.FromArgb( 255, 255,   0);
        public static Color GreenYellow     = Color.FromArgb( 173, 255,  47);
        public static Color PaleGreen       = Color.FromArgb( 152, 251, 152);
        public static Color Green1          = Color.FromArgb(   0, 255,   0);
        public static Color Green3          = Color.FromArgb(   0, 205,   0);
        public static Color MediumTurquoise = Color.FromArgb(  72, 209, 204);
        public static Color Cyan1           = Color.FromArgb(   0, 255, 255);
        public static Color Azure           = Color.FromArgb(   0, 127, 255);
        public static Color RoyalBlue       = Color.FromArgb(  65, 105, 225);
        public static Color Violet          = Color.FromArgb( 238, 130, 238);
        /// <summary>
        /// DarkViolet appears only in the wkz 100 tables for dauerstufe 5 and 4320, each time as
        /// the band just below Grey80.
        /// </summary>
        public static Color DarkViolet      = Color.FromArgb( 148,   0, 211);
        /// <summary>
        /// Top band of every table, always ending at 999.9. It covers everything from the table's
        /// last threshold upward, and no table has a band above 999.9.
        /// </summary>
        public static Color Grey80          = Color.FromArgb(  51,  51,  51);


        // attributes
        private int dauerstufe;
        /// <summary>
        /// Both selectors are set only in the constructor and are not changed anywhere in the
        /// class, so every call on one instance works with the same pair.
        /// </summary>
        private int wkz;
        

        // construktor

        public KOSTRAKarteColorManager(int dauerstufe, int wkz)
        {
            // The values are stored without any check. An unsupported number is not rejected here;
            // it only shows up later, when GetColorIntervals returns null.
            this.dauerstufe = dauerstufe;
            this.wkz = wkz;
        }


        // methods

        public KOSTRAColorList GetColorIntervals()
        {
            // The dispatch has two stages: wkz picks the method here, and that method picks the
            // table by dauerstufe. Example: wkz 10 with dauerstufe 720 goes to GetWKZ10Intervals
            // and returns its 13-band table, from Grey20 (0.0 to 36.0) up to Grey80 (140.0 to
            // 999.9).
            switch (wkz)
            {
                case 1: return GetWKZ1Intervals();
                case 2: return GetWKZ2Intervals();
                case 5: return GetWKZ5Intervals();
                case 10: return GetWKZ10Intervals();
                case 100: return GetWKZ100Intervals();
                // Any wkz other than 1, 2, 5, 10 or 100, such as 20 or 0, returns null instead of
                // throwing. A null result can therefore come from this switch or from an unknown
                // dauerstufe in the chosen method.
                default: return null;
            }
        }

        /// <summary>
        /// Public, so it can be called directly whatever the stored wkz is, but it still switches
        /// on the stored dauerstufe. Together with wkz 100 it covers the most dauerstufe values: 5,
        /// 15, 60, 720, 1440, 2880 and 4320.
        /// </summary>
        public KOSTRAColorList GetWKZ1Intervals()
        {
            // Each case uses a collection initializer, so the list is filled in the order written,
            // which is ascending by lower bound.
            switch (dauerstufe)
            {
                // The finest table in the class: thresholds step by 0.5 from 3.5 to 8.0. Example:
                // 6.2 lies between 6.0 and 6.5, inside the Green3 band, and any value above 8.0
                // lies in Grey80's range.
                case 5:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 3.5),
                        new KOSTRAColorInterval ( IndianRed, 3.5, 4.0),
                        new KOSTRAColorInterval ( Coral, 4.0, 4.5),
                        new KOSTRAColorInterval ( Yellow1, 4.5, 5.0),
                        new KOSTRAColorInterval ( GreenYellow, 5.0, 5.5),
                        new KOSTRAColorInterval ( Green1, 5.5, 6.0),
                        new KOSTRAColorInterval ( Green3, 6.0, 6.5),
                        new KOSTRAColorInterval ( MediumTurquoise, 6.5, 7.0),
                        new KOSTRAColorInterval ( Cyan1, 7.0, 7.5),
                        new KOSTRAColorInterval ( Azure, 7.5, 8.0),
                        new KOSTRAColorInterval ( Grey80, 8.0, 999.9),
                    };

                // Steps of 0.5 from 8.0 to 12.0, then steps of 1.0 up to 15.0, giving 13 bands.
                // Compared with dauerstufe 5 it adds Orange1 and PaleGreen.
                case 15:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 8.0),
                        new KOSTRAColorInterval ( IndianRed, 8.0, 8.5),
                        new KOSTRAColorInterval ( Coral, 8.5, 9.0),
                        new KOSTRAColorInterval ( Orange1, 9.0, 9.5),
                        new KOSTRAColorInterval ( Yellow1, 9.5,10.0),
                        new KOSTRAColorInterval ( GreenYellow, 10.0,10.5),
                        new KOSTRAColorInterval ( PaleGreen, 10.5, 11.0),
                        new KOSTRAColorInterval ( Green1, 11.0, 11.5),
                        new KOSTRAColorInterval ( Green3, 11.5, 12.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 12.0, 13.0),
                        new KOSTRAColorInterval ( Cyan1, 13.0, 14.0),
                        new KOSTRAColorInterval ( Azure, 14.0, 15.0),
                        new KOSTRAColorInterval ( Grey80, 15.0, 999.9),
                    };

                // Steps of 1.0 from 13.0 to 20.0, then 2.0 up to 24.0. Example: 21.3 lies between
                // 20.0 and 22.0, inside the Azure band.
                case 60:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 13.0),
                        new KOSTRAColorInterval ( Coral, 13.0, 14.0),
                        new KOSTRAColorInterval ( Yellow1, 14.0, 15.0),
                        new KOSTRAColorInterval ( GreenYellow, 15.0, 16.0),
                        new KOSTRAColorInterval ( Green1, 16.0, 17.0),
                        new KOSTRAColorInterval ( Green3, 17.0, 18.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 18.0, 19.0),
                        new KOSTRAColorInterval ( Cyan1, 19.0, 20.0),
                        new KOSTRAColorInterval ( Azure, 20.0, 22.0),
                        new KOSTRAColorInterval ( RoyalBlue, 22.0, 24.0),
                        new KOSTRAColorInterval ( Grey80, 24.0, 999.9),
                    };

                // 16 bands, with Red1 directly above the grey floor that ends at 20.0. Step sizes
                // widen from 2.0 through 4.0 and 5.0 to 10.0 before Grey80 takes over above 90.0.
                case 720:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 20.0),
                        new KOSTRAColorInterval ( Red1, 20.0, 22.0),
                        new KOSTRAColorInterval ( IndianRed, 22.0, 24.0),
                        new KOSTRAColorInterval ( Coral, 24.0, 26.0),
                        new KOSTRAColorInterval ( Orange1, 26.0, 28.0),
                        new KOSTRAColorInterval ( Yellow1, 28.0, 32.0),
                        new KOSTRAColorInterval ( GreenYellow, 32.0, 36.0),
                        new KOSTRAColorInterval ( PaleGreen, 36.0, 40.0),
                        new KOSTRAColorInterval ( Green1, 40.0, 45.0),
                        new KOSTRAColorInterval ( Green3, 45.0, 50.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 50.0, 55.0),
                        new KOSTRAColorInterval ( Cyan1, 55.0, 60.0),
                        new KOSTRAColorInterval ( Azure, 60.0, 70.0),
                        new KOSTRAColorInterval ( RoyalBlue, 70.0, 80.0),
                        new KOSTRAColorInterval ( Violet, 80.0, 90.0),
                        new KOSTRAColorInterval ( Grey80, 90.0, 999.9),
                    };

                // The same 16 colours as dauerstufe 720, shifted higher: the grey floor ends at
                // 24.0 and Violet spans 100.0 to 120.0 before Grey80.
                case 1440:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 24.0),
                        new KOSTRAColorInterval ( Red1, 24.0, 26.0),
                        new KOSTRAColorInterval ( IndianRed, 26.0, 28.0),
                        new KOSTRAColorInterval ( Coral, 28.0, 32.0),
                        new KOSTRAColorInterval ( Orange1, 32.0, 36.0),
                        new KOSTRAColorInterval ( Yellow1, 36.0, 40.0),
                        new KOSTRAColorInterval ( GreenYellow, 40.0, 45.0),
                        new KOSTRAColorInterval ( PaleGreen, 45.0, 50.0),
                        new KOSTRAColorInterval ( Green1, 50.0, 55.0),
                        new KOSTRAColorInterval ( Green3, 55.0, 60.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 60.0, 70.0),
                        new KOSTRAColorInterval ( Cyan1, 70.0, 80.0),
                        new KOSTRAColorInterval ( Azure, 80.0, 90.0),
                        new KOSTRAColorInterval ( RoyalBlue, 90.0, 100.0),
                        new KOSTRAColorInterval ( Violet, 100.0, 120.0),
                        new KOSTRAColorInterval ( Grey80, 120.0, 999.9),
                    };

                // 15 bands without Red1. Thresholds run from 32.0 to 160.0, with step sizes
                // growing from 4.0 through 5.0 and 10.0 to 20.0.
                case 2880:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 32.0),
                        new KOSTRAColorInterval ( IndianRed, 32.0, 36.0),
                        new KOSTRAColorInterval ( Coral, 36.0, 40.0),
                        new KOSTRAColorInterval ( Orange1, 40.0, 45.0),
                        new KOSTRAColorInterval ( Yellow1, 45.0, 50.0),
                        new KOSTRAColorInterval ( GreenYellow, 50.0, 55.0),
                        new KOSTRAColorInterval ( PaleGreen, 55.0, 60.0),
                        new KOSTRAColorInterval ( Green1, 60.0, 70.0),
                        new KOSTRAColorInterval ( Green3, 70.0, 80.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 80.0, 90.0),
                        new KOSTRAColorInterval ( Cyan1, 90.0, 100.0),
                        new KOSTRAColorInterval ( Azure, 100.0, 120.0),
                        new KOSTRAColorInterval ( RoyalBlue, 120.0, 140.0),
                        new KOSTRAColorInterval ( Violet, 140.0, 160.0),
                        new KOSTRAColorInterval ( Grey80, 160.0, 999.9),
                    };

                // The same colour order as dauerstufe 2880, with each threshold moved one place up
                // the same number sequence (32 becomes 36, 160 becomes 180). Example: 95.0 lies
                // between 90.0 and 100.0, inside the MediumTurquoise band.
                case 4320:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 36.0),
                        new KOSTRAColorInterval ( IndianRed, 36.0, 40.0),
                        new KOSTRAColorInterval ( Coral, 40.0, 45.0),
                        new KOSTRAColorInterval ( Orange1, 45.0, 50.0),
                        new KOSTRAColorInterval ( Yellow1, 50.0, 55.0),
                        new KOSTRAColorInterval ( GreenYellow, 55.0, 60.0),
                        new KOSTRAColorInterval ( PaleGreen, 60.0, 70.0),
                        new KOSTRAColorInterval ( Green1, 70.0, 80.0),
                        new KOSTRAColorInterval ( Green3, 80.0, 90.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 90.0, 100.0),
                        new KOSTRAColorInterval ( Cyan1, 100.0, 120.0),
                        new KOSTRAColorInterval ( Azure, 120.0, 140.0),
                        new KOSTRAColorInterval ( RoyalBlue, 140.0, 160.0),
                        new KOSTRAColorInterval ( Violet, 160.0, 180.0),
                        new KOSTRAColorInterval ( Grey80, 180.0, 999.9),
                    };

                // Any other dauerstufe, for example 30 or 120, has no wkz 1 table, and the method
                // returns null.
                default: return null;
            }
        }

        /// <summary>
        /// Only dauerstufe 15 and 60 have tables here. Every other dauerstufe returns null,
        /// including 5 and 720, which wkz 1 supports.
        /// </summary>
        public KOSTRAColorList GetWKZ2Intervals()
        {
            switch (dauerstufe)
            {
                // 14 bands: steps of 0.5 from 10.0 to 12.0, then 1.0 up to 20.0. Example: 12.4
                // lies between 12.0 and 13.0, inside the GreenYellow band.
                case 15:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 10.0),
                        new KOSTRAColorInterval ( IndianRed, 10.0, 10.5),
                        new KOSTRAColorInterval ( Coral, 10.5, 11.0),
                        new KOSTRAColorInterval ( Orange1, 11.0, 11.5),
                        new KOSTRAColorInterval ( Yellow1, 11.5, 12.0),
                        new KOSTRAColorInterval ( GreenYellow, 12.0, 13.0),
                        new KOSTRAColorInterval ( PaleGreen, 13.0, 14.0),
                        new KOSTRAColorInterval ( Green1, 14.0, 15.0),
                        new KOSTRAColorInterval ( Green3, 15.0, 16.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 16.0, 17.0),
                        new KOSTRAColorInterval ( Cyan1, 17.0, 18.0),
                        new KOSTRAColorInterval ( Azure, 18.0, 19.0),
                        new KOSTRAColorInterval ( RoyalBlue, 19.0, 20.0),
                        new KOSTRAColorInterval ( Grey80, 20.0, 999.9),
                    };

                // 11 bands without IndianRed or Orange1. Steps are 1.0 from 16.0 to 20.0, then 2.0
                // up to 28.0, then a single 4.0 step to 32.0.
                case 60:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 16.0),
                        new KOSTRAColorInterval ( Coral, 16.0, 17.0),
                        new KOSTRAColorInterval ( Yellow1, 17.0, 18.0),
                        new KOSTRAColorInterval ( GreenYellow, 18.0, 19.0),
                        new KOSTRAColorInterval ( Green1, 19.0, 20.0),
                        new KOSTRAColorInterval ( Green3, 20.0, 22.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 22.0, 24.0),
                        new KOSTRAColorInterval ( Cyan1, 24.0, 26.0),
                        new KOSTRAColorInterval ( Azure, 26.0, 28.0),
                        new KOSTRAColorInterval ( RoyalBlue, 28.0, 32.0),
                        new KOSTRAColorInterval ( Grey80, 32.0, 999.9),
                    };

                // Returns null for wkz 2 whenever dauerstufe is not 15 or 60.
                default: return null;
            }
        }

        /// <summary>
        /// Supports the same two dauerstufe values as wkz 2, with every threshold set higher.
        /// </summary>
        public KOSTRAColorList GetWKZ5Intervals()
        {
            switch (dauerstufe)
            {
                // 13 bands without Orange1: steps of 1.0 from 12.0 to 20.0, then 2.0 up to 26.0.
                // Example: 21.0 lies inside the Cyan1 band from 20.0 to 22.0.
                case 15:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 12.0),
                        new KOSTRAColorInterval ( IndianRed, 12.0, 13.0),
                        new KOSTRAColorInterval ( Coral, 13.0, 14.0),
                        new KOSTRAColorInterval ( Yellow1, 14.0, 15.0),
                        new KOSTRAColorInterval ( GreenYellow, 15.0, 16.0),
                        new KOSTRAColorInterval ( PaleGreen, 16.0, 17.0),
                        new KOSTRAColorInterval ( Green1, 17.0, 18.0),
                        new KOSTRAColorInterval ( Green3, 18.0, 19.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 19.0, 20.0),
                        new KOSTRAColorInterval ( Cyan1, 20.0, 22.0),
                        new KOSTRAColorInterval ( Azure, 22.0, 24.0),
                        new KOSTRAColorInterval ( RoyalBlue, 24.0, 26.0),
                        new KOSTRAColorInterval ( Grey80, 26.0, 999.9),
                    };

                // Only 10 bands, with thresholds climbing from 20.0 to 45.0. Green3 is left out,
                // so Green1 (26.0 to 28.0) sits directly below MediumTurquoise (28.0 to 32.0).
                case 60:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 20.0),
                        new KOSTRAColorInterval ( Coral, 20.0, 22.0),
                        new KOSTRAColorInterval ( Yellow1, 22.0, 24.0),
                        new KOSTRAColorInterval ( GreenYellow, 24.0, 26.0),
                        new KOSTRAColorInterval ( Green1, 26.0, 28.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 28.0, 32.0),
                        new KOSTRAColorInterval ( Cyan1, 32.0, 36.0),
                        new KOSTRAColorInterval ( Azure, 36.0, 40.0),
                        new KOSTRAColorInterval ( RoyalBlue, 40.0, 45.0),
                        new KOSTRAColorInterval ( Grey80, 45.0, 999.9),
                    };

                // Returns null for every dauerstufe other than 15 and 60.
                default: return null;
            }
        }

        /// <summary>
        /// Covers dauerstufe 15, 60, 720, 1440, 2880 and 4320 but not 5. For 5 it returns null,
        /// although wkz 1 and wkz 100 both have a table for that value.
        /// </summary>
        public KOSTRAColorList GetWKZ10Intervals()
        {
            switch (dauerstufe)
            {
                // 13 bands: steps of 1.0 from 14.0 to 20.0, then 2.0 up to 28.0, then one 4.0 step
                // to 32.0.
                case 15:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 14.0),
                        new KOSTRAColorInterval ( IndianRed, 14.0, 15.0),
                        new KOSTRAColorInterval ( Coral, 15.0, 16.0),
                        new KOSTRAColorInterval ( Yellow1, 16.0, 17.0),
                        new KOSTRAColorInterval ( GreenYellow, 17.0, 18.0),
                        new KOSTRAColorInterval ( PaleGreen, 18.0, 19.0),
                        new KOSTRAColorInterval ( Green1, 19.0, 20.0),
                        new KOSTRAColorInterval ( Green3, 20.0, 22.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 22.0, 24.0),
                        new KOSTRAColorInterval ( Cyan1, 24.0, 26.0),
                        new KOSTRAColorInterval ( Azure, 26.0, 28.0),
                        new KOSTRAColorInterval ( RoyalBlue, 28.0, 32.0),
                        new KOSTRAColorInterval ( Grey80, 32.0, 999.9),
                    };

                // The shortest table in the class, with 9 bands and no Green3 or Cyan1. The Azure
                // band's upper bound is written as the integer 45, which converts implicitly to
                // the double 45.0 and so still meets the lower bound of the next band.
                case 60:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 24.0),
                        new KOSTRAColorInterval ( Coral, 24.0, 26.0),
                        new KOSTRAColorInterval ( Yellow1, 26.0, 28.0),
                        new KOSTRAColorInterval ( GreenYellow, 28.0, 32.0),
                        new KOSTRAColorInterval ( Green1, 32.0, 36.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 36.0, 40.0),
                        new KOSTRAColorInterval ( Azure, 40.0, 45),
                        new KOSTRAColorInterval ( RoyalBlue, 45.0, 50.0),
                        new KOSTRAColorInterval ( Grey80, 50.0, 999.9),
                    };

                // 13 bands from 36.0 to 140.0, with steps widening from 4.0 to 20.0. Example: 85.0
                // lies between 80.0 and 90.0, inside the Cyan1 band.
                case 720:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 36.0),
                        new KOSTRAColorInterval ( Coral, 36.0, 40.0),
                        new KOSTRAColorInterval ( Yellow1, 40.0, 45.0),
                        new KOSTRAColorInterval ( GreenYellow, 45.0, 50.0),
                        new KOSTRAColorInterval ( PaleGreen, 50.0, 55.0),
                        new KOSTRAColorInterval ( Green1, 55.0, 60.0),
                        new KOSTRAColorInterval ( Green3, 60.0, 70.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 70.0, 80.0),
                        new KOSTRAColorInterval ( Cyan1, 80.0, 90.0),
                        new KOSTRAColorInterval ( Azure, 90.0, 100.0),
                        new KOSTRAColorInterval ( RoyalBlue, 100.0, 120.0),
                        new KOSTRAColorInterval ( Violet, 120.0, 140.0),
                        new KOSTRAColorInterval ( Grey80, 140.0, 999.9),
                    };

                // 15 bands in the full colour order, from IndianRed to Violet, with thresholds
                // from 40.0 to 200.0.
                case 1440:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 40.0),
                        new KOSTRAColorInterval ( IndianRed, 40.0, 45.0),
                        new KOSTRAColorInterval ( Coral, 45.0, 50.0),
                        new KOSTRAColorInterval ( Orange1, 50.0, 55.0),
                        new KOSTRAColorInterval ( Yellow1, 55.0, 60.0),
                        new KOSTRAColorInterval ( GreenYellow, 60.0, 70.0),
                        new KOSTRAColorInterval ( PaleGreen, 70.0, 80.0),
                        new KOSTRAColorInterval ( Green1, 80.0, 90.0),
                        new KOSTRAColorInterval ( Green3, 90.0, 100.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 100.0, 120.0),
                        new KOSTRAColorInterval ( Cyan1, 120.0, 140.0),
                        new KOSTRAColorInterval ( Azure, 140.0, 160.0),
                        new KOSTRAColorInterval ( RoyalBlue, 160.0, 180.0),
                        new KOSTRAColorInterval ( Violet, 180.0, 200.0),
                        new KOSTRAColorInterval ( Grey80, 200.0, 999.9),
                    };

                // Continues the same number sequence further up, from 50.0 to 280.0. The last two
                // coloured bands, RoyalBlue and Violet, are each 40.0 wide.
                case 2880:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 50.0),
                        new KOSTRAColorInterval ( IndianRed, 50.0, 55.0),
                        new KOSTRAColorInterval ( Coral, 55.0, 60.0),
                        new KOSTRAColorInterval ( Orange1, 60.0, 70.0),
                        new KOSTRAColorInterval ( Yellow1, 70.0, 80.0),
                        new KOSTRAColorInterval ( GreenYellow, 80.0, 90.0),
                        new KOSTRAColorInterval ( PaleGreen, 90.0, 100.0),
                        new KOSTRAColorInterval ( Green1, 100.0, 120.0),
                        new KOSTRAColorInterval ( Green3, 120.0, 140.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 140.0, 160.0),
                        new KOSTRAColorInterval ( Cyan1, 160.0, 180.0),
                        new KOSTRAColorInterval ( Azure, 180.0, 200.0),
                        new KOSTRAColorInterval ( RoyalBlue, 200.0, 240.0),
                        new KOSTRAColorInterval ( Violet, 240.0, 280.0),
                        new KOSTRAColorInterval ( Grey80, 280.0, 999.9),
                    };

                // The highest wkz 10 table, from 55.0 to 320.0. Each colour sits one place above
                // its bounds for dauerstufe 2880; for example, Azure moves from 180–200 to
                // 200–240.
                case 4320:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 55.0),
                        new KOSTRAColorInterval ( IndianRed, 55.0, 60.0),
                        new KOSTRAColorInterval ( Coral, 60.0, 70.0),
                        new KOSTRAColorInterval ( Orange1, 70.0, 80.0),
                        new KOSTRAColorInterval ( Yellow1, 80.0, 90.0),
                        new KOSTRAColorInterval ( GreenYellow, 90.0, 100.0),
                        new KOSTRAColorInterval ( PaleGreen, 100.0, 120.0),
                        new KOSTRAColorInterval ( Green1, 120.0, 140.0),
                        new KOSTRAColorInterval ( Green3, 140.0, 160.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 160.0, 180.0),
                        new KOSTRAColorInterval ( Cyan1, 180.0, 200.0),
                        new KOSTRAColorInterval ( Azure, 200.0, 240.0),
                        new KOSTRAColorInterval ( RoyalBlue, 240.0, 280.0),
                        new KOSTRAColorInterval ( Violet, 280.0, 320.0),
                        new KOSTRAColorInterval ( Grey80, 320.0, 999.9),
                    };

                // Returns null for dauerstufe 5 and for any value outside the six listed.
                default: return null;
            }
        }

        /// <summary>
        /// Covers the same seven dauerstufe values as wkz 1, with every threshold set higher.
        /// </summary>
        public KOSTRAColorList GetWKZ100Intervals()
        {
            switch (dauerstufe)
            {
                // The largest table in the class, with 17 bands. It is the only dauerstufe 5 table
                // apart from wkz 1's and one of the two that use DarkViolet. Example: 27.0 lies
                // between 26.0 and 28.0, inside the Violet band.
                case 5:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 11.0),
                        new KOSTRAColorInterval ( Red1, 11.0, 11.5),
                        new KOSTRAColorInterval ( IndianRed, 11.5, 12.0),
                        new KOSTRAColorInterval ( Coral, 12.0, 13.0),
                        new KOSTRAColorInterval ( Orange1, 13.0, 14.0),
                        new KOSTRAColorInterval ( Yellow1, 14.0, 15.0),
                        new KOSTRAColorInterval ( GreenYellow, 15.0, 16.0),
                        new KOSTRAColorInterval ( PaleGreen, 16.0, 17.0),
                        new KOSTRAColorInterval ( Green1, 17.0, 18.0),
                        new KOSTRAColorInterval ( Green3, 18.0, 19.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 19.0, 20.0),
                        new KOSTRAColorInterval ( Cyan1, 20.0, 22.0),
                        new KOSTRAColorInterval ( Azure, 22.0, 24.0),
                        new KOSTRAColorInterval ( RoyalBlue, 24.0, 26.0),
                        new KOSTRAColorInterval ( Violet, 26.0, 28.0),
                        new KOSTRAColorInterval ( DarkViolet, 28.0, 32.0),
                        new KOSTRAColorInterval ( Grey80, 32.0, 999.9),
                    };

                // Coarser than wkz 10 at the same dauerstufe: 10 bands from 20.0 to 45.0, with
                // Coral, PaleGreen, Green3 and Cyan1 left out.
                case 15:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 20.0),
                        new KOSTRAColorInterval ( IndianRed, 20.0, 22.0),
                        new KOSTRAColorInterval ( Orange1, 22.0, 24.0),
                        new KOSTRAColorInterval ( Yellow1, 24.0, 26.0),
                        new KOSTRAColorInterval ( GreenYellow, 26.0, 28.0),
                        new KOSTRAColorInterval ( Green1, 28.0, 32.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 32.0, 36.0),
                        new KOSTRAColorInterval ( Azure, 36.0, 40.0),
                        new KOSTRAColorInterval ( RoyalBlue, 40.0, 45.0),
                        new KOSTRAColorInterval ( Grey80, 45.0, 999.9),
                    };

                // The same ten colours as dauerstufe 15, with thresholds running from 32.0 to
                // 80.0.
                case 60:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 32.0),
                        new KOSTRAColorInterval ( IndianRed, 32.0, 36.0),
                        new KOSTRAColorInterval ( Orange1, 36.0, 40.0),
                        new KOSTRAColorInterval ( Yellow1, 40.0, 45.0),
                        new KOSTRAColorInterval ( GreenYellow, 45.0, 50.0),
                        new KOSTRAColorInterval ( Green1, 50.0, 55.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 55.0, 60.0),
                        new KOSTRAColorInterval ( Azure, 60.0, 70.0),
                        new KOSTRAColorInterval ( RoyalBlue, 70.0, 80.0),
                        new KOSTRAColorInterval ( Grey80, 80.0, 999.9),
                    };

                // 13 bands without RoyalBlue, so Azure (160.0 to 180.0) is followed directly by
                // Violet (180.0 to 200.0).
                case 720:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 50.0),
                        new KOSTRAColorInterval ( Coral, 50.0, 55.0),
                        new KOSTRAColorInterval ( Orange1, 55.0, 60.0),
                        new KOSTRAColorInterval ( Yellow1, 60.0, 70.0),
                        new KOSTRAColorInterval ( GreenYellow, 70.0, 80.0),
                        new KOSTRAColorInterval ( PaleGreen, 80.0, 90.0),
                        new KOSTRAColorInterval ( Green1, 90.0, 100.0),
                        new KOSTRAColorInterval ( Green3, 100.0, 120.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 120.0, 140.0),
                        new KOSTRAColorInterval ( Cyan1, 140.0, 160.0),
                        new KOSTRAColorInterval ( Azure, 160.0, 180.0),
                        new KOSTRAColorInterval ( Violet, 180.0, 200.0),
                        new KOSTRAColorInterval ( Grey80, 200.0, 999.9),
                    };

                // 13 bands from 60.0 to 280.0 without IndianRed or Orange1. Example: 130.0 lies
                // inside the Green3 band from 120.0 to 140.0.
                case 1440:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 60.0),
                        new KOSTRAColorInterval ( Coral, 60.0, 70.0),
                        new KOSTRAColorInterval ( Yellow1, 70.0, 80.0),
                        new KOSTRAColorInterval ( GreenYellow, 80.0, 90.0),
                        new KOSTRAColorInterval ( PaleGreen, 90.0, 100.0),
                        new KOSTRAColorInterval ( Green1, 100.0, 120.0),
                        new KOSTRAColorInterval ( Green3, 120.0, 140.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 140.0, 160.0),
                        new KOSTRAColorInterval ( Cyan1, 160.0, 180.0),
                        new KOSTRAColorInterval ( Azure, 180.0, 200.0),
                        new KOSTRAColorInterval ( RoyalBlue, 200.0, 240.0),
                        new KOSTRAColorInterval ( Violet, 240.0, 280.0),
                        new KOSTRAColorInterval ( Grey80, 280.0, 999.9),
                    };

                // 15 bands from 70.0 to 400.0, with the top coloured bands each 40.0 wide.
                case 2880:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 70.0),
                        new KOSTRAColorInterval ( IndianRed, 70.0, 80.0),
                        new KOSTRAColorInterval ( Coral, 80.0, 90.0),
                        new KOSTRAColorInterval ( Orange1, 90.0, 100.0),
                        new KOSTRAColorInterval ( Yellow1, 100.0, 120.0),
                        new KOSTRAColorInterval ( GreenYellow, 120.0, 140.0),
                        new KOSTRAColorInterval ( PaleGreen, 140.0, 160.0),
                        new KOSTRAColorInterval ( Green1, 160.0, 180.0),
                        new KOSTRAColorInterval ( Green3, 180.0, 200.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 200.0, 240.0),
                        new KOSTRAColorInterval ( Cyan1, 240.0, 280.0),
                        new KOSTRAColorInterval ( Azure, 280.0, 320.0),
                        new KOSTRAColorInterval ( RoyalBlue, 320.0, 360.0),
                        new KOSTRAColorInterval ( Violet, 360.0, 400.0),
                        new KOSTRAColorInterval ( Grey80, 400.0, 999.9),
                    };

                // The highest thresholds in the class: Grey80 begins only at 450.0 and is preceded
                // by DarkViolet from 400.0. IndianRed does not appear.
                case 4320:
                    return new KOSTRAColorList
                    {
                        new KOSTRAColorInterval ( Grey20, 0.0, 80.0),
                        new KOSTRAColorInterval ( Coral, 80.0, 90.0),
                        new KOSTRAColorInterval ( Orange1, 90.0, 100.0),
                        new KOSTRAColorInterval ( Yellow1, 100.0, 120.0),
                        new KOSTRAColorInterval ( GreenYellow, 120.0, 140.0),
                        new KOSTRAColorInterval ( PaleGreen, 140.0, 160.0),
                        new KOSTRAColorInterval ( Green1, 160.0, 180.0),
                        new KOSTRAColorInterval ( Green3, 180.0, 200.0),
                        new KOSTRAColorInterval ( MediumTurquoise, 200.0, 240.0),
                        new KOSTRAColorInterval ( Cyan1, 240.0, 280.0),
                        new KOSTRAColorInterval ( Azure, 280.0, 320.0),
                        new KOSTRAColorInterval ( RoyalBlue, 320.0, 360.0),
                        new KOSTRAColorInterval ( Violet, 360.0, 400.0),
                        new KOSTRAColorInterval ( DarkViolet, 400.0, 450.0),
                        new KOSTRAColorInterval ( Grey80, 450.0, 999.9),
                    };

                // Returns null for any dauerstufe not listed above.
                default: return null;
            }
        }
    }
}
