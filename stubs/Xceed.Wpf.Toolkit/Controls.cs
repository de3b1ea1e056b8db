// Stand-in for the Xceed WPF toolkit (DecimalUpDown, DateTimePicker), which no registry serves as a free
// package for this framework. Plain text boxes with a bindable Value: typing a valid number or date sets
// Value, setting Value shows it as text. XmlnsDefinition lets the XAML compiler find them under the
// toolkit's XAML namespace.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>Text box whose Value follows its text; T is the value type.</summary>
    public abstract class ValueTextBox<T> : TextBox where T : struct
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T?),
            typeof(ValueTextBox<T>), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ValueTextBox<T>)d).ShowValue()));

        private bool m_bSetzeText;

        public T? Value
        {
            get { return (T?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected abstract string Format(T value);
        protected abstract bool TryParse(string text, out T value);

        private void ShowValue()
        {
            if (m_bSetzeText)
                return;
            m_bSetzeText = true;
            Text = Value.HasValue ? Format(Value.Value) : string.Empty;
            m_bSetzeText = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (m_bSetzeText)
                return;
            T value;
            m_bSetzeText = true;
            if (string.IsNullOrWhiteSpace(Text))
                Value = null;
            else if (TryParse(Text, out value))
                Value = value;
            m_bSetzeText = false;
        }
    }

    public class DecimalUpDown : ValueTextBox<decimal>
    {
        protected override string Format(decimal value) { return value.ToString(CultureInfo.CurrentCulture); }
        protected override bool TryParse(string text, out decimal value) { return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value); }
    }

    public class DateTimePicker : ValueTextBox<DateTime>
    {
        protected override string Format(DateTime value) { return value.ToString("g", CultureInfo.CurrentCulture); }
        protected override bool TryParse(string text, out DateTime value) { return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value); }
    }
}
