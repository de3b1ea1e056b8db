/*
 * Builds a SharpMap vector layer in which each cell of the given KostraRasterShape becomes a
 * polygon filled with the cell's own colour. Load turns the cells into a feature table with one
 * colour column and sets it as the data source. At draw time the custom theme asks GetRasterfeldStyle
 * for each row's style, which hands out one shared brush per distinct colour.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using KostraSOLNEREX.Data;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;
using Color = System.Drawing.Color;
using Coordinate = GeoAPI.Geometries.Coordinate;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public class KostraLayer : VectorLayer
    {
        private KostraRasterShape m_KostraRaster;

        private GeometryFactory _factory = new GeometryFactory(new PrecisionModel());

        public bool HasValues { get; set; }

        public KostraLayer( double opacity, KostraRasterShape kostraRaster)
            : base("KOSTRAKARTE")
        {
            m_KostraRaster = kostraRaster;

            Theme = new CustomTheme(GetRasterfeldStyle);
        }

        private Dictionary<Color, Brush> _BrushCache = new Dictionary<Color, Brush>();

        public void Load(bool standard) // setzt eine Kostrakarte anhand der Konfiguration zusammen
        {
            DataSource = new GeometryFeatureProvider(CreateFeatures());
        }

        private FeatureDataTable CreateFeatures()
        {
            var features = new FeatureDataTable();
            features.Columns.Add("color", typeof(Color));

            foreach(KeyValuePair<string,RasterFeldShape> rf in m_KostraRaster.Rasterfelder)
            {
                FeatureDataRow newRow = features.NewRow();
                RasterFeldShape rfs = rf.Value;
                // A closed ring needs its last coordinate equal to its first, so a four-cornered
                // cell takes five coordinates; NetTopologySuite rejects an unclosed ring.
                Coordinate[] coords = new Coordinate[5]{ rfs.Coordinate1, rfs.Coordinate2, rfs.Coordinate3, rfs.Coordinate4, rfs.Coordinate5 };
                IPolygon poly = _factory.CreatePolygon(coords);
                // Alpha is forced to 255, so every cell is drawn opaque.
                newRow.SetField<Color>("color", System.Drawing.Color.FromArgb(255,rf.Value.Farbe.R , rf.Value.Farbe.G, rf.Value.Farbe.B));
                newRow.Geometry = poly;
                features.Rows.Add(newRow);
            }
            return features;
        }

        private VectorStyle GetRasterfeldStyle(FeatureDataRow row)
        {
            VectorStyle style = new VectorStyle();
            // Index 0 is the colour column, the only column CreateFeatures adds.
            Color col = (Color)row.ItemArray[0];
            // Rows that share a colour reuse one SolidBrush, so a grid with three colours creates
            // three brushes however many cells it has.
            if (_BrushCache.ContainsKey(col))
                style.Fill = _BrushCache[col];
            else
            {
                SolidBrush brush = new SolidBrush(col);
                style.Fill = brush;

                _BrushCache.Add(col, brush);
            }
            return style;
        }

        #region Overrides of VectorLayer

        public override GeoAPI.Geometries.Envelope Envelope
        {
            get { return null; }
        }

        #endregion
    }
}
