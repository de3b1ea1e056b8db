/*
 * Reads the text of the DescriptionAttribute on an enum member, or returns an empty string when
 * the member has none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Evdania.Kostra.Common
{
    public class Enums
    {
        /// <summary>
        /// Bezeichnung aus Enum-Wert holen
        /// </summary>
        /// <param name="enumVal">Enum-Wert</param>
        /// <returns>Bezeichnung oder leerer String</returns>
        public static string GetDescription(Enum enumVal)
        {
            // The value must map to one named member; otherwise ToString gives no member name,
            // GetMember returns an empty array and indexing [0] throws.
            MemberInfo memInfo = enumVal.GetType().GetMember(enumVal.ToString())[0];
            object[] attributes = memInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length == 0)
            {
                return string.Empty;
            }
            return ((DescriptionAttribute)attributes[0]).Description;

        }
    }
}
