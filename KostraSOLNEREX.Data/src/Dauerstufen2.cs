/*
 * Fills a bindable collection with one combobox item per EDauerstufen member, taking the unit from
 * the first letter of the member's name and the number from the rest.
 */
using System;
using System.Collections.ObjectModel;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Klasse zum Binden von Dauerstufen an Comboboxen.
    /// </summary>
    public class Dauerstufen2 : ObservableCollection<DauerstufenComboboxItem>
    {
        /// <summary>
        /// Instanziiert die Dauerstufen.
        /// </summary>
        public Dauerstufen2()
        {
            foreach (Evdania.Kostra.Common.EDauerstufen value in Enum.GetValues(typeof(Evdania.Kostra.Common.EDauerstufen)))
            {
                var item = new DauerstufenComboboxItem(value);
                string name = value.ToString();
                string einheit = (name[0] == 'h') ? "h" : "min";

                // A member named h2 would give Zeit 2 and "2 h". A rest that is not digits makes
                // int.Parse throw in the constructor.
                item.Zeit = int.Parse(name.Substring(1));
                item.Beschreibung = string.Format("{0} {1}", item.Zeit, einheit);

                Add(item);
            }
        }
    }
}
