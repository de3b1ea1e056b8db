/*
 * Pairs a character's integer width with a WPF Geometry parsed from path markup text, so a glyph's
 * outline and its width are kept together.
 */
using System.Windows.Media;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Stroke character object consists of character width and geometry.
    /// </summary>
    internal class StrokeCharacter
    {
        /// <summary>
        /// Stored as given; it is not derived from the bounds of the geometry.
        /// </summary>
        private int width;
        private Geometry geo;

        /// <summary>
        /// Initializes a new instance of the <see cref="StrokeCharacter"/> class.
        /// </summary>
        /// <param name="width">The stroke character width.</param>
        /// <param name="strGeometry">The string representation of stroke character geometry.</param>
        public StrokeCharacter(int width, string strGeometry)
        {
            // Assigns through the properties; on the next line, Geometry.Parse resolves to the
            // static method of the WPF Geometry type, not to the property of the same name.
            Width = width;
            // Invalid path markup makes Parse throw, so the constructor returns no instance.
            Geometry = Geometry.Parse(strGeometry);
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// Gets or sets the geometry.
        /// </summary>
        /// <value>
        /// The geometry.
        /// </value>
        public Geometry Geometry
        {
            get { return geo; }
            set { geo = value; }
        }
    }
}
