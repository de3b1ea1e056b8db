/*
 * Supplies the choices for the help-type combo box. Hilfen holds one ComboItemHilfe for each
 * EHelptype value, in the order Enum.GetValues returns them, each with the enum name as the stored
 * value and its GetDescription text for display.
 */
using System;
using System.Collections.Generic;

using Evdania.Kostra.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Common
{
    /// <summary>
    /// Key überladung für Combobox-Anzeige
    /// </summary>
    public class Hilfen : List<ComboItemHilfe>
    {
        /// <summary>
        /// Konstruktor, initialisiert die Arten von Hilfen
        /// </summary>
        public Hilfen()
        {
            // Adding a member to EHelptype adds an entry here automatically.
            foreach ( EHelptype value in Enum.GetValues(typeof(EHelptype)))
            {
                ComboItemHilfe item = new ComboItemHilfe(value);
                item.Wert = value.ToString();
                item.Beschreibung = Enums.GetDescription(value);
                this.Add(item); 
            }
        }
    }
    /// <summary>
    /// Wert- und Beschreibungsangabe für die Options-ComboBox
    /// </summary>
    public class ComboItemHilfe
    {
        /// <summary>
        /// Konstruktor, initialisiert die Eigenschaften aufgrund der übergebenen Hilfeart
        /// </summary>
        /// <param name="hilfeart">Hilfeart</param>
        public ComboItemHilfe(EHelptype hilfeart)
        {
            // Abschnitt is set only here; Wert and Beschreibung are filled in by the caller
            // afterwards.
            Abschnitt = hilfeart;
        }

        /// <summary>
        /// Abschnitt der dieser ItemHilfe zugeordnet ist
        /// </summary>
        public EHelptype Abschnitt { get; private set; }
        /// <summary>
        /// Wert, der in der Konfiguration abgelegt werden sollte
        /// </summary>
        public string Wert { get; set; }
        /// <summary>
        /// Wert, der in der Combobox angezeigt werden soll
        /// </summary>
        public string Beschreibung { get; set; }
    }
}
