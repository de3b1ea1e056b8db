// Stand-in for the ComponentOne C1.C1Preview report engine (C1PrintDocument and its export), which no
// registry serves. The document keeps its tree of render objects; it renders no pages. Generate collects
// the document's texts (page header, body, page footer; text and table cells in order) and Export writes
// them, one per line, into the target file, so a report shows what the calling code computed.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace C1.C1Preview
{
    public class C1PrintDocument
    {
        private List<string> texte = new List<string>();

        public RenderArea Body { get; } = new RenderArea();

        public PageLayout PageLayout { get; } = new PageLayout();

        public Style Style { get; } = new Style();

        public System.Drawing.Imaging.EmfType EmfType { get; set; }

        public void Generate()
        {
            texte = new List<string>();
            PageLayout.PageHeader?.SammleTexte(texte);
            Body.SammleTexte(texte);
            PageLayout.PageFooter?.SammleTexte(texte);
        }

        public void Export(string fileName, Export.ExportProvider exportProvider, OutputRange range, bool showOptions)
        {
            File.WriteAllLines(fileName, texte, Encoding.UTF8);
        }
    }

    public class PageLayout
    {
        public PageSettings PageSettings { get; } = new PageSettings();

        public RenderObject PageHeader { get; set; }

        public RenderObject PageFooter { get; set; }
    }

    public class PageSettings
    {
        public bool Landscape { get; set; }

        public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.A4;

        public Unit TopMargin { get; set; } = "0mm";

        public Unit BottomMargin { get; set; } = "0mm";

        public Unit LeftMargin { get; set; } = "0mm";

        public Unit RightMargin { get; set; } = "0mm";

        /// <summary>Die Papierbreite in mm (A4, sonst Letter).</summary>
        public Unit Width
        {
            get
            {
                bool a4 = PaperKind == System.Drawing.Printing.PaperKind.A4;
                return new Unit(Landscape ? (a4 ? 297 : 279.4) : (a4 ? 210 : 215.9), DimensionEnum.Millimeter);
            }
        }
    }

    public class OutputRange
    {
    }
}

namespace C1.C1Preview.Export
{
    public class ExportProvider
    {
        public ExportProvider(string defaultExtension)
        {
            DefaultExtension = defaultExtension;
        }

        public string DefaultExtension { get; }
    }

    public static class ExportProviders
    {
        public static readonly ExportProvider PdfExportProvider = new ExportProvider("pdf");
    }
}
