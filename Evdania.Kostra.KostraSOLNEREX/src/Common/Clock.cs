/*
 * Raises a change notice for Now every second from a timer, so bound readers fetch the current
 * local time again as short text.
 */
using System;
using System.Timers;
using System.ComponentModel;

namespace Evdania.Kostra.KostraSOLNEREX.Common
{
    public class Clock : INotifyPropertyChanged
    {
        public Clock()
        {
            var timer = new Timer {Interval = 1000};
            timer.Elapsed += timer_Elapsed;
            timer.Start();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Now"));
            }
        }

        public string Now
        {
            // Computed afresh on every read; the short time format usually omits seconds, so most
            // notices return unchanged text.
            get { return DateTime.Now.ToShortTimeString(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
