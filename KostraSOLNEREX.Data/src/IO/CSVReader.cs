/*
 * Reads a text file of separated fields line by line. After construction the first line is the
 * current one; NextLine moves on and answers false (and sets EOF) past the last line, which also
 * closes the file. The Read methods hand out the fields of the current line from left to right;
 * numbers are parsed with Numberformat (invariant unless set).
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Evdania.IO
{
    public abstract class BaseCSVReader
    {
        public enum SeparatorType
        {
            Semicolon,
            Comma,
            Tab
        }

        private TextReader m_reader;
        private string[] m_fields;
        private int m_index;
        private string m_line;

        protected BaseCSVReader(TextReader reader)
        {
            m_reader = reader;
            NextLine();
        }

        public SeparatorType Separator { get; set; } = SeparatorType.Semicolon;

        public NumberFormatInfo Numberformat { get; set; } = NumberFormatInfo.InvariantInfo;

        public bool EOF
        {
            get { return m_line == null; }
        }

        public bool NextLine()
        {
            m_line = m_reader?.ReadLine();
            m_fields = null;
            m_index = 0;
            if (m_line == null && m_reader != null)
            {
                m_reader.Dispose();
                m_reader = null;
            }
            return m_line != null;
        }

        /// <summary>
        /// Next field of the current line; throws past its last field.
        /// </summary>
        public string ReadString()
        {
            if (m_fields == null)
                m_fields = m_line.Split(Separator == SeparatorType.Semicolon ? ';' : Separator == SeparatorType.Comma ? ',' : '\t');
            if (m_index >= m_fields.Length)
                throw new FormatException("Zu wenige Felder in der Zeile: " + m_line);
            return m_fields[m_index++];
        }

        public int ReadInt32()
        {
            return int.Parse(ReadString().Trim(), NumberStyles.Integer, Numberformat);
        }

        public double ReadDouble()
        {
            return double.Parse(ReadString().Trim(), NumberStyles.Float, Numberformat);
        }
    }

    public class CSVReader : BaseCSVReader
    {
        public CSVReader(string fileName) : this(fileName, Encoding.UTF8) { }

        public CSVReader(string fileName, Encoding encoding) : base(new StreamReader(fileName, encoding, true)) { }
    }
}
