/*
 * Defines Map, which holds a PolygonList of shapes and a ChartX. Its extent fields start inverted
 * (Min at double.MaxValue, Max at double.MinValue), so Min exceeds Max until points are taken in.
 */
namespace KostraSOLNEREX.Io.ShapeFile
{
    public class Map
    {

        /// <summary>
        /// The same ChartX can be passed to each Polygon created for this map.
        /// </summary>
        public ChartX Chart= new ChartX();

        public void EndUpdate()
        {
        }

        public void BeginUpdate()
        {
        }

        public void Clear()
        {
        }

        public double MinX = double.MaxValue;

        public double MinY=double.MaxValue;

        public double MaxX = double.MinValue;

        public double MaxY = double.MinValue;

        /// <summary>
        /// The drawing code in ImageShape casts each entry of Shapes to Polygon and draws it as one
        /// polyline.
        /// </summary>
        public PolygonList Shapes = new PolygonList();
        
    }

     public class ChartX
    {
        /// <summary>
        /// Zeichnung sofort anzeigen oder nur nach obigem Repaint!
        /// </summary>
        public bool AutoRepaint;

   
    }
}
