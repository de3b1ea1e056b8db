/*
 * Extends XmlTextWriter with tab-indented output and WriteValueWithTag overloads that each write
 * one element holding a formatted value. The nullable overloads write nothing when empty and
 * otherwise pass the value to the plain overload. Doubles are formatted with the invariant
 * culture, so the decimal separator is always a point. The digit-limited double overload builds a
 * fixed-fraction pattern with GetFormatString and may cut the text to totalDig characters plus the
 * point.
 */
using System;
using System.Xml;
using System.Globalization;

namespace Evdania.Kostra.Io
{
	public class KostraXmlWriter : XmlTextWriter
	{
		#region Miscellaneous

		public KostraXmlWriter(string DateiName, System.Text.Encoding enc)
			: base(DateiName, enc)
		{
			//die Einrückung der xml-Datei auf 1 tab setzen
			this.Indentation = 1;
			//Die XML-Datei formatiert abspeichern
			this.Formatting = Formatting.Indented;
			// One tab per nesting level, which WriteStartElement applies because Formatting is
			// Indented.
			this.IndentChar = '\t';
		}

		#endregion

		#region Xml 9414 WriteValueWithTag
		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit von nach Index-coded gerundeten Zahlen
		/// </summary>
		/// <param name="totalDig">Gesamte Anzahl der Stellen</param>
		/// <param name="fracDig">Anzahl der Nachkommastellen</param>
		public void WriteValueWithTag(string strTag, Double? dValue, int totalDig, int fracDig)
		{
			if (dValue.HasValue)
			{
				// call the non-optional implementation
				WriteValueWithTag(strTag, dValue.Value, totalDig, fracDig);
			}
		}

		private string GetFormatString(int totalDig, int fracDig)
		{
			// Appends one zero per fraction digit, so fracDig 3 yields "{0:0.000}" and 1.5 is
			// written as "1.500".
			string fs = "{0:0.";
			for (int ii = 0; ii < fracDig; ii++)
				fs += "0";
			fs += "}";
			return fs;
		}
		public void WriteValueWithTag(string strTag, Double? dValue)
		{
			if (dValue.HasValue)
			{
				WriteValueWithTag(strTag, dValue.Value);
			}
		}
		/// <summary>
		/// Without a fixed pattern the shortest invariant text is used, so 0.1 is written as "0.1"
		/// and never with a comma.
		/// </summary>
		public void WriteValueWithTag(string strTag, Double dValue)
		{
			this.WriteStartElement(strTag);
			// The canonical, invariant culture (with no regional information) is the 
			//		appropriate culture for formatting/parseing computer-to-computer data that will be persisted.
			this.WriteValue(dValue.ToString(CultureInfo.InvariantCulture));
			this.WriteEndElement();
		}

		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit von nach Index-coded gerundeten Zahlen
		/// </summary>
		/// <param name="totalDig">Gesamte Anzahl der Stellen</param>
		/// <param name="fracDig">Anzahl der Nachkommastellen</param>
		public void WriteValueWithTag(string strTag, Double dValue, int totalDig, int fracDig)
		{
			// A value equal to Double.MaxValue produces no element at all, not even an empty one.
			if (!dValue.Equals(Double.MaxValue))
			{
				this.WriteStartElement(strTag);
				// The canonical, invariant culture (with no regional information) is the 
				//		appropriate culture for formatting/parseing computer-to-computer data that will be persisted.
				// in Abhänigkeit der zur Verfügung stehenden Stellenanzahl soll die Darstellung von links nach rechts gekürzt
				// werden, wobei dann  die signifikanten Stellen 'gerettet' werden 
				var s = string.Format(CultureInfo.InvariantCulture, this.GetFormatString(totalDig, fracDig), dValue);
				// zuerst ein kurzer Test auf Verkürzung (2 stellen für das Dezimalkomma und kleiner des
				// vorkommastellen...
				if ((s.Length > totalDig + 1) && ((s.Length - fracDig) <= (totalDig+1)))
				{
					// With totalDig 5 and fracDig 2, 1234.567 becomes "1234.57" (length 7 > 6, and
					// 7 − 2 = 5 ≤ 6), which is cut to "1234.5". 123456.7 becomes "123456.70",
					// which fails the second test and is written uncut.
					s = s.Substring(0, totalDig + 1);
				}

				this.WriteValue(s);
				this.WriteEndElement();
			}
		}
		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit von ganzen Zahlen
		/// </summary>
		/// <param name="totalDig">Gesamte Anzahl der Stellen</param>
		public void WriteValueWithTag(string strTag, int iValue, int totalDig)
		{
			this.WriteStartElement(strTag);
			// XmlWriter.WriteValue(int) converts without culture, so 1500 is written as "1500"
			// with no group separator.
			this.WriteValue(iValue);
			this.WriteEndElement();
		}

		public void WriteValueWithTag(string strTag, int iValue)
		{
			this.WriteStartElement(strTag);
			this.WriteValue(iValue);
			this.WriteEndElement();
		}

		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit von ganzen Zahlen
		/// </summary>
		/// <param name="totalDig">Gesamte Anzahl der Stellen</param>
		public void WriteValueWithTag(string strTag, Int32? iValue, int totalDig)
		{
			if (iValue.HasValue)
			{
				// call the non-optional implementation
				WriteValueWithTag(strTag, iValue.Value);
			}
		}
		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit einem Text
		/// </summary>
		public void WriteValueWithTag(string strTag, string strValue)
		{
			// A null or empty tag writes nothing, because an element needs a name.
			if (strTag == null || strTag == "")
            {
				return;
            }
			this.WriteStartElement(strTag);
			this.WriteValue(strValue);
			this.WriteEndElement();
		}

		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit einem auf die Länge gekürzten Text
		/// </summary>
		/// <param name="length">Maximale Anzahl der Zeichen</param>
		public void WriteValueWithTag(string strTag, string strValue, int length)
		{
			this.WriteStartElement(strTag);
			// strValue must not be null, because its Length is read; with length 3, "Berlin" is
			// written as "Ber".
			if (strValue.Length > length)
			{
				this.WriteValue(strValue.Substring(0, length));
			}
			else
			{
				this.WriteValue(strValue);
			}
			this.WriteEndElement();
		}

		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit einem Zeitpunkt
		/// </summary>
		public void WriteValueWithTag(string strTag, DateTime dtValue)
		{
			this.WriteStartElement(strTag);
			// HH gives 24-hour time, and each part is zero-padded to a fixed width; Z means UTC.
			this.WriteValue(String.Format("{0:yyyy}-{0:MM}-{0:dd}T{0:HH}:{0:mm}:{0:ss}Z", dtValue.ToUniversalTime()));
			// Store yyyy-MM-ddTHH:mm:ssZ
			this.WriteEndElement();
		}

		/// <summary>
		/// schriebt eine Zeile mit <StrTag>val</StrTag> mit einem Wahrheitswert
		/// </summary>
		public void WriteValueWithTag(string strTag, Boolean bValue)
		{
			this.WriteStartElement(strTag);
			// XmlWriter.WriteValue(bool) writes the lowercase XML forms "true" and "false".
			this.WriteValue(bValue);
			this.WriteEndElement();
		}

		#endregion 
	}
}
