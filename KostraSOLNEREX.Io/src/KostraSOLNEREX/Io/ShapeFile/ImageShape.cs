/*
 * Draws map geometry into WPF WriteableBitmaps using the WriteableBitmapEx drawing extensions.
 * Public overloads create and clear a bitmap of the requested size, or load one from an image
 * file, and then hand it to private overloads that do the drawing. The geometry comes from three
 * sources: a Catfood shapefile, the project's own ShapeFile reader filling a Map, or a
 * KostraRasterShape or a list of Catfood shapes. Every private overload maps world coordinates to
 * pixels with the scale factors m_iSizeFaktorX/Y and flips the y axis. Failures are logged and
 * turned into a null result. An error while drawing a single polyline is swallowed, so the
 * remaining shapes are still drawn.
 */
using Catfood.Shapefile;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace KostraSOLNEREX.Io.ShapeFile
{
    public class ImageShape
    {
        public string ShapeFile { get; set; }
        /// <summary>
        /// Both factors are set at the start of each private drawing method from the bounds and the
        /// image size. Every call replaces the values left by the previous one.
        /// </summary>
        double m_iSizeFaktorY;				//Größenverhältnis der Einzelkoordinaten in y richtung zur Grösse der Zielgrafik
        double m_iSizeFaktorX;				//Größenverhältnis der Einzelkoordinaten in x richtung zur Grösse der Zielgrafik

        /// <summary>
        /// Creates an empty bitmap of size pSize and draws the polygon outlines of a Catfood-read
        /// shapefile onto it in the given color; returns null on error.
        /// </summary>
        public WriteableBitmap LoadShapeFileCatfood(string shapefilename, Point pSize, Evdania.Kostra.Common.MapBounds bounds, Color color)
        {
            try
            {
                // The pixel size is truncated from double to int.
                WriteableBitmap writeableBmp = BitmapFactory.New((int)pSize.X, (int)pSize.Y);
                using (writeableBmp.GetBitmapContext())
                {
                    writeableBmp.Clear();
                    // Passes false for clearing because the bitmap was just cleared here.
                    return LoadShapeFileCatfood(shapefilename, writeableBmp, bounds, pSize, color, false);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
        }

        private WriteableBitmap LoadShapeFileCatfood(string shapefilename, WriteableBitmap writeableBmp, Evdania.Kostra.Common.MapBounds bounds, Point pImageSize, System.Windows.Media.Color color, bool ClearContent)
        {
            try
            {
                using (var shapeFile = new Shapefile(shapefilename))
                {
                    using (writeableBmp.GetBitmapContext())
                    {
                        // World units per pixel. Example: bounds 1000 wide on a 500 px image gives
                        // factor 2, so a point 300 units right of BottomLeft lands at pixel x 150.
                        m_iSizeFaktorY = bounds.Height / pImageSize.Y;
                        m_iSizeFaktorX = bounds.Width / pImageSize.X;

                        foreach (var shape in shapeFile)
                        {
                            switch (shape.Type)
                            {
                                // Polylines are skipped. Other shape types match no case and are
                                // skipped as well.
                                case ShapeType.Polyline:
                                    break;
                                case ShapeType.Polygon:
                                    var polygon = shape as ShapePolygon;
                                    var metadata = shape.GetMetadataNames();
                                    // Each part is drawn as its own open polyline of the part's
                                    // vertices in file order.
                                    foreach (var part in polygon.Parts)
                                    {
                                        var polyline = new int[part.Count() * 2];
                                        for (int i = 0; i < part.Count(); i++)
                                        {
                                            polyline[i * 2] = (int)((part[i].X - bounds.BottomLeft.X) / this.m_iSizeFaktorX);
                                            // Image rows grow downward, so the y offset is
                                            // subtracted from the image height. Example: height
                                            // 200 px, factor 2, a point 100 units above BottomLeft
                                            // ends at row 200 − 50 = 150.
                                            polyline[i * 2 + 1] = (int)(pImageSize.Y) - (int)((part[i].Y - bounds.BottomLeft.Y) / this.m_iSizeFaktorY);
                                        }
                                        // A drawing error on one part is ignored so the remaining
                                        // parts are still drawn.
                                        try
                                        {
                                            writeableBmp.DrawPolyline(polyline, color);
                                        }
                                        catch { }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // Errors from opening or reading the shapefile are logged and yield null instead
                // of a partly drawn bitmap.
                return null;
            }
            return writeableBmp;
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        private WriteableBitmap LoadShapeFileDetail(string shapefilename, WriteableBitmap writeableBmp, Evdania.Kostra.Common.MapBounds boundsDetail, Point pImageSize, Color color, bool ClearContent, bool bPaintBorders)
        {
            try
            {
                // Reads the shapefile through the project's ShapeFile reader into a Map. Each
                // entry of Map.Shapes is then drawn as one open polyline.
                Map oMyMap = new Map();
                Io.ShapeFile.ShapeFile oShapeFile = new Io.ShapeFile.ShapeFile();

                this.m_iSizeFaktorY = boundsDetail.Height / pImageSize.Y;
                this.m_iSizeFaktorX = boundsDetail.Width / pImageSize.X;

                oShapeFile.LoadMap(oMyMap, shapefilename);

                // When ClearContent is false, the shapes are drawn over the existing bitmap
                // content.
                if (ClearContent)
                {
                    writeableBmp.Clear();
                }

                using (writeableBmp.GetBitmapContext())
                {
                    foreach (KostraSOLNEREX.Io.ShapeFile.Polygon pgShape in oMyMap.Shapes)
                    {
                        if (bPaintBorders)
                        {
                            // Draws a black frame around the whole image. It sits inside the shape
                            // loop, so it is drawn once per shape and not at all when the map has
                            // no shapes.
                            writeableBmp.DrawRectangle(0, 0, (int)pImageSize.X, (int)pImageSize.Y, Colors.Black);
                        }


                        // The array holds x,y pairs flat: point i occupies indices 2i and 2i+1.
                        int[] polyline = new int[pgShape.Count * 2];

                        for (int i = 0; i < pgShape.Count; i++)
                        {
                            polyline[i * 2] = (int)((pgShape[i].X - boundsDetail.BottomLeft.X) / this.m_iSizeFaktorX);
                            polyline[i * 2 + 1] = (int)(pImageSize.Y) - (int)((pgShape[i].Y - boundsDetail.BottomLeft.Y) / this.m_iSizeFaktorY);
                        }
                        try
                        {
                            writeableBmp.DrawPolyline(polyline, color);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
            return writeableBmp;
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        private WriteableBitmap LoadShapeFile(string shapefilename, WriteableBitmap writeableBmp, Evdania.Kostra.Common.MapBounds bounds, Point pImageSize, Color color, bool ClearContent)
        {
            try
            {
                Map oMyMap = new Map();
                Io.ShapeFile.ShapeFile oShapeFile = new Io.ShapeFile.ShapeFile();

                this.m_iSizeFaktorY = bounds.Height / pImageSize.Y;
                this.m_iSizeFaktorX = bounds.Width / pImageSize.X;

                // Same transform and drawing as the detail variant, but it never draws a frame.
                oShapeFile.LoadMap(oMyMap, shapefilename);

                if (ClearContent)
                {
                    writeableBmp.Clear();
                }

                using (writeableBmp.GetBitmapContext())
                {
                    foreach (KostraSOLNEREX.Io.ShapeFile.Polygon pgShape in oMyMap.Shapes)
                    {
                        int[] polyline = new int[pgShape.Count * 2];

                        for (int i = 0; i < pgShape.Count; i++)
                        {
                            polyline[i * 2] = (int)((pgShape[i].X - bounds.BottomLeft.X) / this.m_iSizeFaktorX);
                            polyline[i * 2 + 1] = (int)(pImageSize.Y) - (int)((pgShape[i].Y - bounds.BottomLeft.Y) / this.m_iSizeFaktorY);
                        }
                        try
                        {
                            writeableBmp.DrawPolyline(polyline, color);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
            return writeableBmp;
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        public WriteableBitmap LoadShapeFileDetail(string shapefilename, System.Windows.Point pSize, Evdania.Kostra.Common.MapBounds boundsDetail, Color color, bool bPaintBorders)
        {
            try
            {
                // Public entry for the file-based detail drawing: it creates and clears the bitmap
                // and then delegates with ClearContent false.
                WriteableBitmap writeableBmp = BitmapFactory.New((int)pSize.X, (int)pSize.Y);
                using (writeableBmp.GetBitmapContext())
                {
                    writeableBmp.Clear();
                    return LoadShapeFileDetail(shapefilename, writeableBmp, boundsDetail, pSize, color, false, bPaintBorders);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        public WriteableBitmap LoadShapeFile(string shapefilename, Point pSize, Evdania.Kostra.Common.MapBounds bounds, Color color)
        {
            try
            {
                // Public entry for plain shapefile drawing on a new, cleared bitmap of size pSize.
                WriteableBitmap writeableBmp = BitmapFactory.New((int)pSize.X, (int)pSize.Y);
                using (writeableBmp.GetBitmapContext())
                {
                    writeableBmp.Clear();
                    return LoadShapeFile(shapefilename, writeableBmp, bounds, pSize, color, false);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Draws the shapefile over an existing image file instead of a blank bitmap. The image's
        /// own pixel size becomes the target size for the coordinate transform.
        /// </summary>
        public WriteableBitmap LoadShapeFile(string shapefilename, string strBitmap, Evdania.Kostra.Common.MapBounds bounds, System.Windows.Media.Color farbe, bool ClearContent)
        {
            try
            {
                // This first decode is used only to read the pixel width and height.
                BitmapImage myBitmapImageTemplate = new BitmapImage(new Uri(strBitmap, UriKind.RelativeOrAbsolute));
                int decodePixelWidth = myBitmapImageTemplate.PixelWidth;
                System.Windows.Point pSize = new System.Windows.Point(myBitmapImageTemplate.PixelWidth, myBitmapImageTemplate.PixelHeight);
                myBitmapImageTemplate = null;

                // The file is read a second time through a stream to build the bitmap that is
                // actually drawn on.
                using (FileStream stream = new FileStream(strBitmap, FileMode.Open, FileAccess.Read))
                {
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.CreateOptions = BitmapCreateOptions.None;
                    bitmap.StreamSource = stream;
                    // Decoding at the native width keeps the pixel size that pSize was taken from.
                    bitmap.DecodePixelWidth = decodePixelWidth;
                    bitmap.EndInit();

                    FormatConvertedBitmap fcb = new FormatConvertedBitmap();
                    fcb.BeginInit();
                    fcb.Source = bitmap;
                    // Converts to premultiplied BGRA 32-bit, the pixel format the WriteableBitmap
                    // is built with here.
                    fcb.DestinationFormat = PixelFormats.Pbgra32;
                    fcb.EndInit();
                    WriteableBitmap writeableBmp = new WriteableBitmap(fcb);
                    // ClearContent true wipes the loaded image before drawing; false draws the
                    // outlines on top of it.
                    return LoadShapeFile(shapefilename, writeableBmp, bounds, pSize, farbe, ClearContent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        public WriteableBitmap LoadShapeFileDetail(KostraRasterShape kostraraster, System.Windows.Point pSize, Evdania.Kostra.Common.MapBounds boundsDetail, System.Windows.Media.Color color, bool bPaintBorders)
        {
            try
            {
                // Public entry for drawing a KOSTRA raster on a new, cleared bitmap.
                WriteableBitmap writeableBmp = BitmapFactory.New((int)pSize.X, (int)pSize.Y);
                using (writeableBmp.GetBitmapContext())
                {
                    writeableBmp.Clear();
                    return LoadShapeFileDetail(writeableBmp, kostraraster, pSize, boundsDetail, color, bPaintBorders);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        public WriteableBitmap LoadShapeFileDetail(List<Shape> shapes, System.Windows.Point pSize, Evdania.Kostra.Common.MapBounds boundsDetail, System.Windows.Media.Color color, bool bPaintBorders)
        {
            try
            {
                // Public entry for drawing a list of Catfood shapes on a new, cleared bitmap.
                WriteableBitmap writeableBmp = BitmapFactory.New((int)pSize.X, (int)pSize.Y);
                using (writeableBmp.GetBitmapContext())
                {
                    writeableBmp.Clear();
                    return LoadShapeFileDetail(writeableBmp, shapes, pSize, boundsDetail, color, bPaintBorders);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        private WriteableBitmap LoadShapeFileDetail(WriteableBitmap writeableBmp, KostraRasterShape kostraraster, System.Windows.Point pSize, Evdania.Kostra.Common.MapBounds boundsDetail, System.Windows.Media.Color color, bool bPaintBorders)
        {
            try
            {
                using (writeableBmp.GetBitmapContext())
                {
                    // The factors are computed from pSize here, the same size the bitmap was
                    // created with.
                    this.m_iSizeFaktorY = boundsDetail.Height / pSize.Y;
                    this.m_iSizeFaktorX = boundsDetail.Width / pSize.X;

                    var ptBL = boundsDetail.BottomLeft;
                    var ptBLX = ptBL.X;
                    var ptBLY = ptBL.Y;
                    // The corner point and image height are read once, outside the loop, and
                    // reused for every raster cell.
                    var _pImageSizeY = (int)pSize.Y;


                    foreach (var rasterfeld in kostraraster.Rasterfelder.Values)
                    {
                        // Ten ints: four corners as x,y pairs plus the first corner repeated to
                        // close the outline.
                        int[] polyline = new int[10];
                        var koo1 = rasterfeld.Koordinate1;
                        var koo2 = rasterfeld.Koordinate2;
                        var koo3 = rasterfeld.Koordinate3;
                        var koo4 = rasterfeld.Koordinate4;
                        // ### Koordinate 1
                        polyline[0] = (int)((koo1.X - ptBLX) / m_iSizeFaktorX);
                        polyline[1] = _pImageSizeY - (int)((koo1.Y - ptBLY) / m_iSizeFaktorY);

                        // ### Koordinate 2
                        polyline[2] = (int)((koo2.X - ptBLX) / m_iSizeFaktorX);
                        polyline[3] = _pImageSizeY - (int)((koo2.Y - ptBLY) / m_iSizeFaktorY);

                        // ### Koordinate 3
                        polyline[4] = (int)((koo3.X - ptBLX) / m_iSizeFaktorX);
                        polyline[5] = _pImageSizeY - (int)((koo3.Y - ptBLY) / m_iSizeFaktorY);

                        // ### Koordinate 4
                        polyline[6] = (int)((koo4.X - ptBLX) / m_iSizeFaktorX);
                        polyline[7] = _pImageSizeY - (int)((koo4.Y - ptBLY) / m_iSizeFaktorY);

                        // Repeating corner 1 closes the quadrilateral.
                        polyline[8] = polyline[0];
                        polyline[9] = polyline[1];

                        try
                        {
                            // Cells whose Lizensiert flag is false are filled light gray first.
                            // The border is then drawn on top only when bPaintBorders is set.
                            if (!rasterfeld.Lizensiert)
                            {
                                writeableBmp.FillPolygon(polyline, Colors.LightGray);
                            }

                            if (bPaintBorders)
                            {
                                writeableBmp.DrawPolyline(polyline, color);
                            }
                        }
                        catch
                        { }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
            return writeableBmp;
        }

        /// <summary>
        /// Zeichnt eine Shapedatei direkt 
        /// und lädt diese in Writeable Bitmap
        /// </summary>
        private WriteableBitmap LoadShapeFileDetail(WriteableBitmap writeableBmp, List<Shape> shapes, System.Windows.Point pSize, Evdania.Kostra.Common.MapBounds boundsDetail, System.Windows.Media.Color color, bool bPaintBorders)
        {
            try
            {
                using (writeableBmp.GetBitmapContext())
                {
                    this.m_iSizeFaktorY = boundsDetail.Height / pSize.Y;
                    this.m_iSizeFaktorX = boundsDetail.Width / pSize.X;

                    var ptBL = boundsDetail.BottomLeft;
                    var ptBLX = ptBL.X;
                    var ptBLY = ptBL.Y;
                    var _pImageSizeY = (int)pSize.Y;


                    foreach (var shape in shapes)
                    {
                        switch (shape.Type)
                        {
                            case ShapeType.Polygon:
                                var oShapePolyGon = (ShapePolygon)(shape);
                                // Parts are drawn from last to first. Within each part the
                                // vertices are stored in reverse order, starting at array index 0.
                                for (int i = oShapePolyGon.Parts.Count - 1; i >= 0; i--)
                                {
                                    var part = oShapePolyGon.Parts[i];
                                    var attrCount = part.Count();
                                    var attrCountMinus1 = attrCount - 1;

                                    int[] polyline = new int[attrCount * 2];

                                    for (int k = attrCountMinus1; k >= 0; k--)
                                    {
                                        // Example with 3 vertices: k = 2 goes to index 0, k = 1 to
                                        // index 2, k = 0 to index 4.
                                        var posVert = (attrCountMinus1 - k) * 2;
                                        var attr = part[k];
                                        polyline[posVert] = (int)((attr.X - ptBLX) / m_iSizeFaktorX);
                                        polyline[posVert + 1] = _pImageSizeY - (int)((attr.Y - ptBLY) / m_iSizeFaktorY);
                                    }

                                    try
                                    {
                                        // Shapes other than polygons are ignored; a failing part
                                        // is skipped and the others are still drawn.
                                        writeableBmp.DrawPolyline(polyline, color);
                                    }
                                    catch
                                    {

                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
            return writeableBmp;
        }
    }

}
