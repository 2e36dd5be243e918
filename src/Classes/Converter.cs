/*
 * Provides WPF binding converters: one turns a Base64 string into a BitmapImage and turns an image
 * back into Base64 PNG text, another looks up a letter number through a database scalar function,
 * and a plain class carries the outcome of a database operation. The image decode keeps its bytes
 * by loading them at once, so its stream can be disposed. The encode copies pixels into unmanaged
 * memory, wraps them in a GDI+ bitmap and saves that as PNG.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using OMEGA.HTML;
using System.Linq;
using Salary.Models;
using System.Data.Entity.Validation;
using System.Collections.Generic;

namespace Salary.Classes
{
    public class ImageBase64Converter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // A string that is not valid Base64 throws here; unlike ConvertBack, this method has
            // no catch that turns failures into null.
            byte[] decodedBytes = System.Convert.FromBase64String(value.ToString());
            var bitmapImage = new BitmapImage();
            using (var ms = new MemoryStream(decodedBytes))
            {
                ms.Seek(0, SeekOrigin.Begin);
                bitmapImage.BeginInit();
                // OnLoad reads the whole image during EndInit, so the bitmap stays usable after
                // the using block disposes the stream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = ms;
                bitmapImage.EndInit();
            }
            return bitmapImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The value must be a BitmapImage; this code runs before the try, so failures here are
            // not turned into null.
            var image = value as BitmapImage;
            var width = image.PixelWidth;
            var height = image.PixelHeight;
            // Bytes per pixel are rounded up; Bgra32's 32 bits give (32+7)/8 = 4, so a 100 pixel
            // row is 400 bytes.
            var converted = new FormatConvertedBitmap(image, PixelFormats.Bgra32, null, 0);
            var pixelStride = width * ((converted.Format.BitsPerPixel + 7) / 8);

            Bitmap bitmap;
            var imagePtr = IntPtr.Zero;
            try
            {
                // One buffer holds all rows with no padding, e.g. 100 by 50 pixels gives 50 * 400
                // = 20,000 bytes, and CopyPixels is given the same size and stride.
                imagePtr = Marshal.AllocHGlobal(height * pixelStride);

                converted.CopyPixels(new System.Windows.Int32Rect(0, 0, width, height), imagePtr,
                    height * pixelStride, pixelStride);

                // The buffer holds the pixels converted to Bgra32, which is read as 32bpp ARGB. The copy made
                // next owns its own pixels, so the unmanaged buffer can be freed in finally.
                using (var source = new Bitmap(width, height, pixelStride, PixelFormat.Format32bppArgb, imagePtr))
                {
                    bitmap = new Bitmap(source);
                    using (var ms = new MemoryStream())
                    {
                        // Output is always PNG, whatever format the incoming string held, so a
                        // round trip can change the Base64 text.
                        bitmap.Save(ms, ImageFormat.Png);
                        return System.Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in allocation, copying or encoding yields null instead of an
                // exception, and the finally block still frees the buffer.
                return null;
            }
            finally
            {
                if (imagePtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(imagePtr);
                }
            }
        }
    }
    public class LetterNoConvertor : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value and parameter are cast directly, so they must be a boxed int and a
            // DateTime; a zero filter returns null without querying the database.
            int yearMonthFilter = (int)value;
            DateTime FromLetterDate = (DateTime)parameter;
            if (yearMonthFilter == 0)
            {
                return null;
            }

            LettersDatabaseEntities db = new LettersDatabaseEntities();
            try
            {
                // Calls the scalar function GetLetterNo with the two values passed as query
                // parameters and takes its single string result.
                return db.Database.SqlQuery<string>("SELECT [dbo].[GetLetterNo] ({0},{1})", yearMonthFilter, FromLetterDate).First();
            }
            catch
            {
                // Any failure, including an empty result from First, shows this fixed text in
                // place of a number.
                return "خطا در دریافت";
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Holds a success flag, messages and Entity Framework validation results for reporting how a
    /// database save went.
    /// </summary>
    public class DatabaseError
    {
        public bool Success { get; set; }
        public List<string> Messages { get; set; }
        public IEnumerable<DbEntityValidationResult> ValidationErrors { get; set; }
    }
}
