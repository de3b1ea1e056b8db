/*
 * Maps between WPF colors and their names by reflecting over the public static properties of
 * Colors, and parses color text through ColorConverter, turning parse failures into null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media;

namespace Evdania.Kostra.Common
{
    public static class ColorHelpers
    {
        /// <summary>
        /// Get the known colors
        /// </summary>
        public static List<KeyValuePair<string, Color>> GetKnownColors()
        {
            List<KeyValuePair<string, Color>> lstColors = new List<KeyValuePair<string, Color>>();
            // Each property is static, so it is read with a null target; the list follows
            // reflection order and is rebuilt on every call.
            foreach (PropertyInfo pi in typeof(Colors).GetProperties(BindingFlags.Static | BindingFlags.Public))
            {
                lstColors.Add(new KeyValuePair<string, Color>(pi.Name, (Color)pi.GetValue(null, null)));
            }
            return lstColors;
        }

        /// <summary>
        /// returns the color-name of a given color
        /// </summary>
        /// <param name="clr">color</param>
        /// <returns>colorname as string</returns>
        public static string GetKnownColorName(Color clr)
        {
            
            foreach (PropertyInfo pi in typeof(Colors).GetProperties(BindingFlags.Static | BindingFlags.Public))
            {

                // The first name whose color equals clr is returned, so when several names share
                // one value the earlier property wins; an unnamed color yields an empty string.
                if ((Color)pi.GetValue(null, null) == clr)
                {
                    return pi.Name;
                }
            }
            return string.Empty;
        }

        public static Color? GetColorByName(string strColorName)
        {
            Color? actColor = null;
            
            try
            {
                // ConvertFromString accepts names and hex forms such as "#FF0000"; unrecognised
                // text throws, and the empty catch turns that into a null result.
                object myColor = ColorConverter.ConvertFromString(strColorName);
                if(myColor != null)
                {
                    actColor = ((Color)myColor);
                }
            }
            catch (Exception)
            {
            }


            return actColor;
            
        }
    }
}
