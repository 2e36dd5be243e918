// Stand-in for DevExpress WPF, written from the project's callers: sets a picture behind a
// RichEditControl's document (the page background of the shown document). Loading another
// document removes it.
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class WatermarkManager
    {
        private readonly Action<Brush> setBackground;

        internal WatermarkManager(Action<Brush> setBackground)
        {
            this.setBackground = setBackground;
        }

        /// <summary>
        /// Shows image behind the text, scaled to the page width; faded when options.Washout.
        /// </summary>
        public void SetImage(System.Drawing.Image image, ImageWatermarkOptions options)
        {
            var bitmap = new BitmapImage();
            using (var stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
            }
            bitmap.Freeze();
            var brush = new ImageBrush(bitmap)
            {
                Stretch = Stretch.Uniform,
                AlignmentY = AlignmentY.Top,
                Opacity = options != null && options.Washout ? 0.3 : 1,
            };
            brush.Freeze();
            setBackground(brush);
        }
    }
}
