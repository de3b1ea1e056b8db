namespace Evdania.Kostra.KostraSOLNEREX.ViewModels
{
    /// <summary>
    /// Vermittler für Ereignisse zwischen den ViewModels; CtlErgebnisAnzeige hält eines als
    /// EventAggregatorMVM.
    /// </summary>
    public class EventAggregator
    {
    }
}
