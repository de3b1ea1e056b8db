/*
 * Carries the new position of a moved marker together with the coordinate system that position is
 * expressed in, as event data for coordinate-change notifications.
 */
namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    using System;
    using System.Windows;

    using Evdania.Kostra.Common;

    /// <summary>
    /// Ereignis Argumente für KoordinateChangedEvent 
    /// </summary>
    public class KoordinateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// new location of marker
        /// </summary>
        private Point m_NewPosition;
        private KoordinatenSystem m_ks;

        /// <summary>
        /// Gets the position marker has moved to.
        /// </summary>
        public Point NewPosition
        {
            get
            {
                return m_NewPosition;
            }
            // Private, so the position is fixed once the constructor has stored it.
            private set
            {
                m_NewPosition = value;
            }
        }

        /// <summary>
        /// Unlike NewPosition, the coordinate system can be replaced after construction by anyone
        /// holding the event arguments.
        /// </summary>
        public KoordinatenSystem KoordinatenSystem
        {
            get
            {
                return m_ks;
            }
            set
            {
                m_ks = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the KoordinateChangedEventArgs
        /// </summary>
        /// <param name="p">New coordinate</param>
        public KoordinateChangedEventArgs(Point p, KoordinatenSystem ks)
        {
            m_NewPosition = p;
            m_ks = ks;
        }
    }
}
