namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Ein Suchergebnis (Ort oder PLZ-Gebiet) mit den Texten für Listen und Berichte.
    /// </summary>
    public abstract class Location
    {
        public abstract string Text1 { get; }
        public abstract string Text2 { get; }
        public abstract string Text3 { get; }
        public abstract string Text4 { get; }

        /// <summary>
        /// Name des Orts in Berichten und Exporten.
        /// </summary>
        public abstract string BerichtsName { get; }
    }
}
