// Stand-in for the ComponentOne C1.C1Preview render objects (text, rich text, area, table, image, line,
// empty). They keep what the caller sets; each hands its texts, in reading order, to the document.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace C1.C1Preview
{
    public abstract class RenderObject
    {
        public Style Style { get; } = new Style();

        public string Name { get; set; }

        public Unit X { get; set; }

        public Unit Width { get; set; }

        public Unit Height { get; set; }

        public StackingRulesEnum Stacking { get; set; }

        public BreakEnum BreakBefore { get; set; }

        internal virtual void SammleTexte(List<string> texte)
        {
        }
    }

    public class RenderObjectCollection : List<RenderObject>
    {
    }

    public class RenderArea : RenderObject
    {
        public RenderObjectCollection Children { get; } = new RenderObjectCollection();

        internal override void SammleTexte(List<string> texte)
        {
            foreach (RenderObject child in Children)
                child.SammleTexte(texte);
        }
    }

    public class RenderText : RenderObject
    {
        public RenderText()
        {
        }

        public RenderText(string text, AlignHorzEnum textAlignHorz)
        {
            Text = text;
            Style.TextAlignHorz = textAlignHorz;
        }

        public string Text { get; set; }

        internal override void SammleTexte(List<string> texte)
        {
            if (!string.IsNullOrEmpty(Text))
                texte.Add(Text);
        }
    }

    public class RenderRichText : RenderObject
    {
        public RenderRichText(string rtf)
        {
            Rtf = rtf;
        }

        public string Rtf { get; set; }

        /// <summary>
        /// The library lays the RTF out with its formatting, but this stub keeps only the plain
        /// text. For {\rtf1{\fonttbl{\f0 Arial;}}\b Fett\b0\par Zeile} the font table is dropped,
        /// \par becomes a line break, and the control words and braces are removed. That adds
        /// "Fett\nZeile", which the export then writes as two lines.
        /// </summary>
        internal override void SammleTexte(List<string> texte)
        {
            // Der reine Text des RTF: Zielgruppen ({\fonttbl...}, {\*...}) und Steuerwörter entfallen.
            string text = Regex.Replace(Rtf ?? string.Empty, @"\{\\(\*|fonttbl)[^{}]*(\{[^{}]*\}[^{}]*)*\}", string.Empty);
            text = Regex.Replace(text, @"\\par\b ?", "\n");
            text = Regex.Replace(text, @"\\[a-zA-Z]+-?\d* ?", string.Empty);
            text = Regex.Replace(text, @"\\'([0-9a-fA-F]{2})",
                m => Encoding.GetEncoding(1252).GetString(new[] { System.Convert.ToByte(m.Groups[1].Value, 16) }));
            text = text.Replace("{", string.Empty).Replace("}", string.Empty).Trim();
            if (text.Length > 0)
                texte.Add(text);
        }
    }

    public class RenderImage : RenderObject
    {
        public System.Drawing.Image Image { get; set; }
    }

    public class RenderEmpty : RenderObject
    {
    }

    public class RenderLine : RenderObject
    {
        public LineCoordinates Line { get; } = new LineCoordinates();
    }

    public class LineCoordinates
    {
        public Unit X1 { get; set; }

        public Unit Y1 { get; set; }

        public Unit X2 { get; set; }

        public Unit Y2 { get; set; }
    }

    public class RenderTable : RenderObject
    {
        private readonly Dictionary<(int, int), TableCell> cells = new Dictionary<(int, int), TableCell>();

        public RenderTable()
        {
            Cells = new TableCells(this);
        }

        public TableCells Cells { get; }

        public TableVectors Rows { get; } = new TableVectors();

        public TableVectors Cols { get; } = new TableVectors();

        public TableVectorGroups RowGroups { get; } = new TableVectorGroups();

        public TableVectorGroups ColGroups { get; } = new TableVectorGroups();

        public TableSizingModeEnum ColumnSizingMode { get; set; }

        public TableSizingModeEnum RowSizingMode { get; set; }

        internal TableCell GetCell(int row, int col)
        {
            TableCell cell;
            if (!cells.TryGetValue((row, col), out cell))
                cells[(row, col)] = cell = new TableCell();
            return cell;
        }

        internal override void SammleTexte(List<string> texte)
        {
            // Zeile für Zeile, in jeder Zeile von links nach rechts.
            foreach (var key in cells.Keys.OrderBy(k => k.Item1).ThenBy(k => k.Item2))
                cells[key].SammleTexte(texte);
        }
    }

    public class TableCells
    {
        private readonly RenderTable table;

        internal TableCells(RenderTable table)
        {
            this.table = table;
        }

        public TableCell this[int row, int col]
        {
            get { return table.GetCell(row, col); }
        }
    }

    public class TableCell
    {
        private RenderObject renderObject;

        public Style Style { get; } = new Style();

        public Style CellStyle { get; } = new Style();

        /// <summary>
        /// The span values are only stored: the library merges spanned cells into one, while here a
        /// covered cell still gives its own texts.
        /// </summary>
        public int SpanRows { get; set; } = 1;

        public int SpanCols { get; set; } = 1;

        public RenderArea Area
        {
            get
            {
                if (!(renderObject is RenderArea))
                    renderObject = new RenderArea();
                return (RenderArea)renderObject;
            }
        }

        public RenderObject RenderObject
        {
            get { return renderObject; }
            set { renderObject = value; }
        }

        public string Text
        {
            get { return (renderObject as RenderText)?.Text; }
            set { renderObject = new RenderText { Text = value }; }
        }

        internal void SammleTexte(List<string> texte)
        {
            renderObject?.SammleTexte(texte);
        }
    }

    public class TableVectors
    {
        private readonly Dictionary<int, TableVector> vectors = new Dictionary<int, TableVector>();

        public TableVector this[int index]
        {
            get
            {
                TableVector vector;
                if (!vectors.TryGetValue(index, out vector))
                    vectors[index] = vector = new TableVector();
                return vector;
            }
        }
    }

    public class TableVector
    {
        public Unit Width { get; set; }

        public Unit Height { get; set; }

        public Style Style { get; } = new Style();
    }

    public class TableVectorGroups
    {
        private readonly Dictionary<(int, int), TableVectorGroup> groups = new Dictionary<(int, int), TableVectorGroup>();

        public TableVectorGroup this[int start, int count]
        {
            get
            {
                TableVectorGroup group;
                if (!groups.TryGetValue((start, count), out group))
                    groups[(start, count)] = group = new TableVectorGroup();
                return group;
            }
        }
    }

    public class TableVectorGroup
    {
        public bool PageHeader { get; set; }

        public Style Style { get; } = new Style();
    }
}
