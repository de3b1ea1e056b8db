// Stand-in for the ComponentOne WPF chart (C1Chart with ChartData, XYDataSeries and the View's axes), a
// renderer that no registry serves: a plain control that keeps its chart type, data, series and axis
// settings and draws no chart. XmlnsDefinition lets the XAML compiler find it under C1's XAML namespace.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.C1Chart")]

namespace C1.WPF.C1Chart
{
    public enum ChartType { Column, Bar, Line, Area, XYPlot }

    public enum AxisType { X, Y, Linear }

    public class C1Chart : Control
    {
        public ChartType ChartType { get; set; }
        public ChartData Data { get; set; } = new ChartData();
        public ChartView View { get; } = new ChartView();
    }

    /// <summary>The series of a chart; each takes its values from the items of ItemsSource.</summary>
    [ContentProperty("Children")]
    public class ChartData
    {
        public IEnumerable ItemsSource { get; set; }
        public Collection<XYDataSeries> Children { get; } = new Collection<XYDataSeries>();
    }

    public class XYDataSeries
    {
        public string Label { get; set; }
        public BindingBase XValueBinding { get; set; }
        public BindingBase ValueBinding { get; set; }
    }

    public class ChartView
    {
        public Axis AxisX { get; } = new Axis { AxisType = AxisType.X };
        public Axis AxisY { get; } = new Axis { AxisType = AxisType.Y };
    }

    public class Axis
    {
        public AxisType AxisType { get; set; }
        public bool Reversed { get; set; }
        public object Title { get; set; }
        public double MinorUnit { get; set; }
    }
}
