// Stand-in for the ComponentOne chart image export (C1.WPF.C1Chart.Extended Export.SaveImage), which no
// registry serves: WPF's own RenderTargetBitmap draws the chart control at the asked size and an encoder of
// the asked format writes it into the stream.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace C1.WPF.C1Chart.Extended
{
    public enum ImageFormat { Png, Jpeg, Bmp }

    public static class Export
    {
        public static void SaveImage(C1Chart chart, Stream stream, ImageFormat format, int width, int height)
        {
            chart.Measure(new Size(width, height));
            chart.Arrange(new Rect(0, 0, width, height));
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(chart);

            BitmapEncoder encoder;
            if (format == ImageFormat.Jpeg)
                encoder = new JpegBitmapEncoder();
            else if (format == ImageFormat.Bmp)
                encoder = new BmpBitmapEncoder();
            else
                encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
            // The chart's place in its window is laid out anew.
            chart.InvalidateMeasure();
        }
    }
}
