/*
 * Defines a plain x/y point of doubles and a Polygon that is a List of such points. The Polygon
 * also keeps references to its owning PolygonList and a ChartX. Index is assigned by
 * PolygonList.Add. Add(x, y) wraps two doubles into a PointDouble before appending it.
 */
using Catfood.Shapefile;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KostraSOLNEREX.Io.ShapeFile
{
    public struct PointDouble
    {
        public double X;
        public double Y;
        public PointDouble(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }
    }

    public class Polygon : List<PointDouble>
    {

        private PolygonList plist = null;
        private ChartX chart = null;

        public Polygon(PolygonList Collection, ChartX AChart)
        {
            this.plist = Collection;

            this.chart = AChart;

        }

        /// <summary>
        /// Set by PolygonList.Add to the position the polygon got in that list.
        /// </summary>
        public int Index;

        public bool Closed;
        public double Z;
        public string Text;

        public void Add(double d1, double d2)
        {
            base.Add(new PointDouble(d1, d2));
        }

        public void Dispose()
        {
        }
    }
}
