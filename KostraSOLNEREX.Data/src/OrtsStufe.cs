/*
 * Maps a display level to its German description through a fixed table, so the valid levels run
 * from 0 to NumberOfStufen - 1, here 0 to 3.
 */
namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Eine Stufe der Ortsanzeige, von den größten Orten (0) bis zu allen Orten ohne Stadtrecht.
    /// </summary>
    public class OrtsStufe
    {
        private static readonly string[] Beschreibungen =
        {
            "Orte über 500.000 Einwohner",
            "Orte über 200.000 Einwohner",
            "Orte mit Stadtrecht",
            "Orte ohne Stadtrecht"
        };

        private OrtsStufe(int stufe)
        {
            Stufe = stufe;
        }

        public static int NumberOfStufen
        {
            get { return Beschreibungen.Length; }
        }

        public static OrtsStufe Create(int stufe)
        {
            return new OrtsStufe(stufe);
        }

        public int Stufe { get; private set; }

        public string Description
        {
            // Create accepts any number, so a level outside 0 to 3 fails only here, with an
            // IndexOutOfRangeException when Description is read.
            get { return Beschreibungen[Stufe]; }
        }
    }
}
