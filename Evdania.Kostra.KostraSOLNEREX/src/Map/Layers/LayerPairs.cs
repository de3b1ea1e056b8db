/*
 * Keeps named pairs of a detail layer and a coarse layer and switches or moves them together.
 * Names may repeat, and every method that acts on a name touches all pairs with it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public class LayerPairs
    {
        List<SingleLayerPairs> m_ListPairs = new List<SingleLayerPairs>(); 
        public LayerPairs()
        {
        }

        public void AddLayerPair(string name, LayerBase details, LayerBase coarse)
        {
            m_ListPairs.Add(new SingleLayerPairs(name, details, coarse));
        }

        public void RemoveLayerPair(string name)
        {
            m_ListPairs.RemoveAll(pair => pair.Name == name);
        }

        /// <summary>
        /// Only pairs already showing a layer are switched. A hidden pair stays hidden, so this
        /// flips between detail and coarse without turning anything on.
        /// </summary>
        public void SwapDetailCoarse(bool bDetails)
        {
            foreach (SingleLayerPairs slp in m_ListPairs)
            {
                if (slp.Visible)
                {
                    if (bDetails)
                    {
                        slp.CoarseLayer.Visible = false;
                        slp.DetailLayer.Visible = true;
                    }
                    else
                    {
                        slp.CoarseLayer.Visible = true;
                        slp.DetailLayer.Visible = false;
                    }
                }
            }
        }

        public void SetDetailLayersCenter(Point center)
        {
            foreach (SingleLayerPairs slp in m_ListPairs)
            {
                // Detail layers that are not a DetailLayer, such as a DummyLayer, cannot move and
                // are skipped.
                var slpdl = slp.DetailLayer as DetailLayer;
                if (slpdl != null)
                    slpdl.Center = center;
            }
        }

        public void SetVisibility(string strLayerName, bool bDetails)
        {
            var slps = m_ListPairs.Where(slp => strLayerName == slp.Name);

            foreach (var slp in slps)
            {
                // Each side toggles on its own, so both layers of a pair can be shown at once.
                if (bDetails)
                    slp.DetailLayer.Visible = !slp.DetailLayer.Visible;
                else
                    slp.CoarseLayer.Visible = !slp.CoarseLayer.Visible;
            }
        }

        public void SwapVisibility(string strLayerName, bool bDetails)
        {
            foreach (SingleLayerPairs slp in m_ListPairs)
            {
                // slp.Visible is read before either assignment. A pair showing either layer is
                // therefore hidden entirely, and a hidden pair shows only the requested side. The
                // other side is always turned off.
                if(strLayerName == slp.Name)
                    if (bDetails)
                    {
                        slp.DetailLayer.Visible = !slp.Visible;
                        slp.CoarseLayer.Visible = false;
                    }
                    else
                    {
                        slp.CoarseLayer.Visible = !slp.Visible;
                        slp.DetailLayer.Visible = false;
                    }

            }
        }

        /// <summary>
        /// Only the list is emptied; the layers stay in the viewport until their own Delete is
        /// called.
        /// </summary>
        public void Clear()
        {
            m_ListPairs.Clear();
        }
    }
}
