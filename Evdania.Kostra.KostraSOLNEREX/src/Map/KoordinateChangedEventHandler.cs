using System;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Delegate für die Koordinatenänderung
    /// </summary>
    public delegate void KoordinateChangedEventHandler(object sender, KoordinateChangedEventArgs e);
}
