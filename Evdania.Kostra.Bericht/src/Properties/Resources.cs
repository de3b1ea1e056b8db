// Properties.Resources of the report library: the two logo images the C1 reports draw (page header and
// footer). The images are embedded PNG files beside this class (blank placeholders).
namespace Evdania.Kostra.Bericht.Properties
{
    internal static class Resources
    {
        internal static System.Drawing.Bitmap solnerexLogo
        {
            get { return GetBitmap("solnerexLogo.png"); }
        }

        internal static System.Drawing.Bitmap logo_schwarz_klein
        {
            get { return GetBitmap("logo_schwarz_klein.png"); }
        }

        private static System.Drawing.Bitmap GetBitmap(string name)
        {
            return new System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources).Namespace + "." + name));
        }
    }
}
