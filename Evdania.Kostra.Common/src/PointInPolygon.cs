/*
 * Tests whether a point lies inside a polygon with the even-odd ray-casting rule. The public
 * overload splits a list of vertices into X and Y arrays and hands them to the private worker,
 * which counts how many polygon edges a horizontal ray running right from the test point crosses.
 * The polygon is closed implicitly, so the first vertex need not be repeated at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Point In Polygon
    /// </summary>
    public class PointInPolygon
    {
        #region Methoden

        /// <summary>
        /// Determines if given point is inside polygon
        /// </summary>
        /// <param name="vertsXComponents">double[] containing X components of polygons vertices</param>
        /// <param name="vertsYComponents">double[] containing Y components of polygons vertices</param>
        /// <param name="testX">X component of the point that is to be tested</param>
        /// <param name="testY">Y component of the point that is to be tested</param>
        /// <returns>true if point is inside polygon, false if it is not</returns>
        private static bool IsPointInPolygon(double[] vertsXComponents, double[] vertsYComponents, double testX, double testY)
        {
            // The function will return true if the point x,y is inside the polygon, or false if it is not.
            bool output = false;

            // The X and Y arrays must have equal length; with no vertices the loop doesn't run and
            // the result is false.
            int numOfVerts = vertsXComponents.Count();

            // Create p1 that will move forwards through the loop.
            int p1 = 0;
            // Create pN that will move forwards through the loop but stay behind p1.
            int pN = numOfVerts - 1;

            // pN starts at the last vertex, so the first edge checked runs from last to first,
            // which closes the polygon.
            for (p1 = 0; p1 < numOfVerts; p1++)
            {
                double p1x = vertsXComponents[p1];
                double p1y = vertsYComponents[p1];
                double pNx = vertsXComponents[pN];
                double pNy = vertsYComponents[pN];

                // An edge counts only if one end is strictly above testY and the other is not,
                // which also keeps pNy - p1y from being zero because && skips the division
                // otherwise. For the square (0,0),(10,0),(10,10),(0,10) and test (5,5), only the
                // vertical edges at x=0 and x=10 straddle y=5, and only 5 < 10 holds, so one
                // toggle gives true.
                if (((p1y > testY) != (pNy > testY)) && (testX < (pNx - p1x) * (testY - p1y) / (pNy - p1y) + p1x))
                {
                    // Each crossing flips the state, so an odd count means inside; a point on the
                    // left edge of that square counts as inside, one on the right edge as outside.
                    output = !output;
                }
                // Move to the next point pair.
                pN = p1;
            }
            return output;
        }

        /// <summary>
        /// Determines if given point is inside polygon
        /// </summary>
        /// <param name="verts">List of points (Polygon)</param>
        /// <param name="test">Point that is to be tested</param>
        /// <returns>true if point is inside polygon, false if it is not</returns>
        public static bool IsPointInPolygon(List<Point> verts, Point test)
        {
            // Copies the list into parallel arrays in list order, and the worker takes that order
            // as the order of the edges.
            double[] vertsXComponents = new double[verts.Count];
            double[] vertsYComponents = new double[verts.Count];
            int i = 0;
            foreach (Point vert in verts)
            {
                vertsXComponents[i] = vert.X;
                vertsYComponents[i] = vert.Y;
                ++i;
            }

            return IsPointInPolygon(vertsXComponents, vertsYComponents, test.X, test.Y);
        }

        #region Tests

        /// <summary>
        /// Simple example of how to use the point in polygon method.
        /// </summary>
        public static void Test1()
        {
            // Create a list of points that make up a polygon. The list is auto closed so there's no need to add the first point again.
            List<Point> vertList = new List<Point>();
            vertList.Add(new Point(0, 0));
            vertList.Add(new Point(-7.0766, 7.9704));
            vertList.Add(new Point(1.5117, 9.5603));
            vertList.Add(new Point(1.5117, 15.8139));
            vertList.Add(new Point(11.5137, 6.7338));
            vertList.Add(new Point(5.6822, 6.2038));

            Point pointx = new Point(1.4764, 6.6278);

            Point point1 = new Point(2.4764, 5.6278);
            Point point2 = new Point(100, 100);
            Point point3 = new Point(-100, -100);
        }

        #endregion // Tests
        #endregion // Methoden

    }

}
