/*
 * Holds a decoded image as a Bitmap along with the format it was read in. Create must come first,
 * since it alone sets both fields. Resize replaces the bitmap in place, and ToByteArray encodes
 * whatever bitmap is current.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ralvenia.AppCode
{
    /// <summary>
    /// An image held in memory: made from the uploaded bytes, resized, and given back as bytes
    /// in the format it came in.
    /// </summary>
    public class ImageMedia
    {
        private Bitmap _image;
        private ImageFormat _format;

        public int Width { get { return _image.Width; } }
        public int Height { get { return _image.Height; } }

        public static ImageMedia Create(byte[] data)
        {
            ImageMedia media = new ImageMedia();
            using (Image source = Image.FromStream(new MemoryStream(data)))
            {
                media._format = source.RawFormat;
                // The pixels are copied into a new Bitmap, and RawFormat is read, before the using
                // block disposes the decoded source.
                media._image = new Bitmap(source);
            }
            return media;
        }

        public ImageMedia Resize(int width, int height)
        {
            // Stretches to exactly width by height with no aspect ratio kept; the old bitmap is
            // disposed and this same object returned.
            Bitmap resized = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(resized))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(_image, 0, 0, width, height);
            }
            _image.Dispose();
            _image = resized;
            return this;
        }

        public byte[] ToByteArray()
        {
            ImageFormat format = _format;
            // Only JPEG, GIF, BMP and TIFF sources are written back as they came; any other format
            // is saved as PNG.
            if (!format.Equals(ImageFormat.Jpeg) && !format.Equals(ImageFormat.Gif) && !format.Equals(ImageFormat.Bmp) && !format.Equals(ImageFormat.Tiff))
            {
                format = ImageFormat.Png;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                _image.Save(stream, format);
                return stream.ToArray();
            }
        }
    }
}
