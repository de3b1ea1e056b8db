using System;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Delegate für die Change KoordinatenEnaderung
    /// </summary>
    public delegate void KoordinateChangedEventHandler(object sender, KoordinateChangedEventArgs e);
}
