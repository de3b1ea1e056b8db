// Stand-in for SharpMap's WinForms map control MapBox (SharpMap.UI), which no registry serves for this
// framework. It shows its Map at the control's size, reports mouse presses with their world position,
// pans the view while the Pan tool is active and the mouse is dragged, zooms around the mouse with
// the wheel and reports each new zoom of its map. Drawing is left to the map's layers (see SharpMap's Map.RenderMap).
using System;
using System.Drawing;
using System.Windows.Forms;
using GeoAPI.Geometries;

namespace SharpMap.Forms
{
    public class MapBox : Control
    {
        public enum Tools
        {
            None,
            Pan
        }

        /// <summary>A mouse event with the world position under the mouse.</summary>
        public delegate void MouseEventHandler(Coordinate worldPos, MouseEventArgs imagePos);

        /// <summary>The map's new zoom (width of the view in world units).</summary>
        public delegate void MapZoomHandler(double zoom);

        private Map m_Map = new Map();
        private Point? m_PanStart;
        private double m_LetzterZoom;

        public MapBox()
        {
            DoubleBuffered = true;
        }

        public new event MouseEventHandler MouseDown;
        public new event MouseEventHandler MouseUp;

        /// <summary>Raised with true before the map is drawn and with false after it.</summary>
        public event Action<bool> ProgressDelegate;

        /// <summary>Raised whenever a change of the map's view alters its zoom, whoever changed it.</summary>
        public event MapZoomHandler MapZoomChanged;

        public Tools ActiveTool { get; set; }

        public Map Map
        {
            get { return m_Map; }
            set
            {
                if (m_Map != null)
                    m_Map.MapViewOnChange -= KartenansichtGeaendert;
                m_Map = value;
                if (m_Map != null)
                {
                    m_LetzterZoom = m_Map.Zoom;
                    m_Map.MapViewOnChange += KartenansichtGeaendert;
                }
                UebernehmeGroesse();
                Invalidate();
            }
        }

        private void KartenansichtGeaendert()
        {
            if (m_Map.Zoom == m_LetzterZoom)
                return;
            m_LetzterZoom = m_Map.Zoom;
            MapZoomChanged?.Invoke(m_LetzterZoom);
        }

        private void UebernehmeGroesse()
        {
            if (m_Map != null && ClientSize.Width > 0 && ClientSize.Height > 0)
                m_Map.Size = ClientSize;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            UebernehmeGroesse();
            base.OnSizeChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Map == null)
                return;
            ProgressDelegate?.Invoke(true);
            m_Map.RenderMap(e.Graphics);
            ProgressDelegate?.Invoke(false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_Map == null)
                return;
            MouseDown?.Invoke(m_Map.ImageToWorld(e.Location), e);
            // Asked after the event, whose handler may just have chosen the tool.
            if (ActiveTool == Tools.Pan)
                m_PanStart = e.Location;
        }

        /// <summary>While panning, the view follows the mouse: the world point grabbed stays under it.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_Map == null || !m_PanStart.HasValue || ActiveTool != Tools.Pan)
                return;
            double dx = (e.X - m_PanStart.Value.X) * m_Map.PixelWidth;
            double dy = (e.Y - m_PanStart.Value.Y) * m_Map.PixelWidth;
            m_Map.Center = new Coordinate(m_Map.Center.X - dx, m_Map.Center.Y + dy);
            m_PanStart = e.Location;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_PanStart = null;
            if (m_Map != null)
                MouseUp?.Invoke(m_Map.ImageToWorld(e.Location), e);
        }

        /// <summary>Each notch zooms in (forward) or out by a fifth, keeping the world point under the mouse in place.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (m_Map != null && e.Delta != 0)
            {
                double faktor = e.Delta > 0 ? 1 / 1.2 : 1.2;
                Coordinate unterMaus = m_Map.ImageToWorld(e.Location);
                Coordinate mitte = m_Map.Center;
                m_Map.Zoom *= faktor;
                m_Map.Center = new Coordinate(unterMaus.X + (mitte.X - unterMaus.X) * faktor, unterMaus.Y + (mitte.Y - unterMaus.Y) * faktor);
                Invalidate();
            }

            base.OnMouseWheel(e);
        }
    }
}
