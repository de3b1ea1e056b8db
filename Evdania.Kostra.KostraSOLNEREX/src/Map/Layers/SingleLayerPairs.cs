/*
 * Binds a detail layer and a coarse layer under one name and treats them as one switch; the pair
 * counts as visible when either layer is. ToggleVisibility hides both if anything is shown and
 * otherwise shows only the requested side.
 */
namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public class SingleLayerPairs
    {
        string m_name;

        LayerBase m_DetailLayer;
        LayerBase m_CoarseLayer;

        public string Name
        {
            get { return m_name; }
        }


        public SingleLayerPairs(string Name, LayerBase details, LayerBase coarse)
        {
            m_name = Name;
            m_DetailLayer = details;
            m_CoarseLayer = coarse;
        }

        public LayerBase DetailLayer
        {
            get { return m_DetailLayer; }
        }

        public LayerBase CoarseLayer
        {
            get { return m_CoarseLayer; }
        }

        public void ToggleVisibility(bool bDetail)
        {

            if (Visible)
            {
                // Both are hidden even if only one was shown, so a second toggle with the other
                // flag switches sides.
                m_DetailLayer.Visible = m_CoarseLayer.Visible = false;
            }
            else
            {
                if (bDetail)
                    m_DetailLayer.Visible = true;
                else
                    m_CoarseLayer.Visible = true;
            }
        }

        public bool Visible 
        { 
            get { return m_DetailLayer.Visible  || m_CoarseLayer.Visible; }
        }
    }
}
