// iTextSharp compatibility layer (stand-in): the iTextSharp 5 barcode and image names that the
// program calls and the served port iTextSharp.LGPLv2.Core lacks; ZXing draws the QR code.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using iTextSharp.text.pdf.qrcode;

namespace iTextSharp.text.pdf.qrcode
{
    public enum EncodeHintType { CHARACTER_SET }
}

namespace iTextSharp.text.pdf
{
    public class BarcodeEAN : BarcodeEan { }

    public class BarcodeQRCode
    {
        private readonly ZXing.Common.BitMatrix matrix;

        public BarcodeQRCode(string content, int width, int height, IDictionary<EncodeHintType, object> hints)
        {
            var zxingHints = new Dictionary<ZXing.EncodeHintType, object>();
            if (hints != null && hints.TryGetValue(EncodeHintType.CHARACTER_SET, out object charset))
                zxingHints[ZXing.EncodeHintType.CHARACTER_SET] = charset;
            matrix = new ZXing.QrCode.QRCodeWriter().encode(content, ZXing.BarcodeFormat.QR_CODE, width, height, zxingHints);
        }

        public Image GetImage()
        {
            using (var bitmap = new Bitmap(matrix.Width, matrix.Height))
            {
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        bitmap.SetPixel(x, y, matrix[x, y] ? Color.Black : Color.White);
                return Image.GetInstance(bitmap, BaseColor.White);
            }
        }
    }
}

// Declared in the global namespace (as BaseColorCompat) so that iTextSharp.text.Image.GetInstance(bitmap,
// colour) resolves also in files that do not import iTextSharp.text.
public static class ImageCompat
{
    extension(iTextSharp.text.Image)
    {
        /// <summary>The image as PNG, its transparent pixels painted in the given colour.</summary>
        public static iTextSharp.text.Image GetInstance(System.Drawing.Image image, iTextSharp.text.BaseColor color)
        {
            using (var flat = new Bitmap(image.Width, image.Height))
            using (var stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(flat))
                {
                    if (color != null)
                        graphics.Clear(Color.FromArgb(color.R, color.G, color.B));
                    graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                flat.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return iTextSharp.text.Image.GetInstance(stream.ToArray());
            }
        }
    }
}
