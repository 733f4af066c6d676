/*
 * Makes a new bitmap in which every pixel's luminance, hue or saturation is changed by a factor.
 * Each method converts the source to 24-bit RGB when needed, locks it read-only and a same-sized
 * output read-write, and walks both with byte pointers row by row. Every pixel is converted to
 * HSL, one component is scaled, and the colour is converted back and written. The caller owns the
 * returned bitmap, and the build needs unsafe code enabled.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace ACEAssembly
{
  public class ColorSpace
  {
    public ColorSpace()
    {
    }

    public static unsafe Bitmap Luminance(Bitmap source, float factor)
    {
      int width = source.Width;
      int height = source.Height;
      Rectangle bounds = new Rectangle(0, 0, width, height);
      Bitmap original = source;
      if (source.PixelFormat != PixelFormat.Format24bppRgb)
        source = source.Clone(bounds, PixelFormat.Format24bppRgb);
      Bitmap target = new Bitmap(width, height, PixelFormat.Format24bppRgb);
      BitmapData sourceData = source.LockBits(bounds, ImageLockMode.ReadOnly,
                                      PixelFormat.Format24bppRgb);
      BitmapData outData = target.LockBits(bounds, ImageLockMode.ReadWrite,
                                      PixelFormat.Format24bppRgb);
      // 3 bytes per pixel RGB
      int pixelByteOffset = sourceData.Stride - width * 3;

      // Rows are padded to a multiple of 4 bytes: width 5 gives 15 pixel bytes in a 16-byte
      // stride, so both pointers skip 1 byte at each row end. Source and output share width and
      // format, so one offset serves both.
      byte* s = (byte*)sourceData.Scan0;
      byte* o = (byte*)outData.Scan0;
      for (int y = 0; y < height; ++y)
      {
        for (int x = 0; x < width; ++x)
        {
          // 24-bit pixels lie in memory as blue, green, red, hence the reversed indices here and
          // in the writes below.
          HSL hsl = HSL.FromRGB(s[2], s[1], s[0]);
          // The setter clamps, so factor 1.5 turns luminance 0.6 into 0.9 and 0.8 into 1.
          hsl.Luminance *= factor;
          Color rgb = hsl.RGB;
          o[0] = rgb.B;
          o[1] = rgb.G;
          o[2] = rgb.R;

          s += 3;
          o += 3;
        }
        o += pixelByteOffset;
        s += pixelByteOffset;
      }
      // Both locks must be released before the output bitmap is used.
      source.UnlockBits(sourceData);
      target.UnlockBits(outData);
      if (source != original)
        source.Dispose();
      return target;
    }

    public static unsafe Bitmap Hue(Bitmap source, float factor)
    {
      int width = source.Width;
      int height = source.Height;
      Rectangle bounds = new Rectangle(0, 0, width, height);
      Bitmap original = source;
      if (source.PixelFormat != PixelFormat.Format24bppRgb)
        source = source.Clone(bounds, PixelFormat.Format24bppRgb);
      Bitmap target = new Bitmap(width, height, PixelFormat.Format24bppRgb);
      BitmapData sourceData = source.LockBits(bounds, ImageLockMode.ReadOnly,
                                      PixelFormat.Format24bppRgb);
      BitmapData outData = target.LockBits(bounds, ImageLockMode.ReadWrite,
                                      PixelFormat.Format24bppRgb);
      // 3 bytes per pixel RGB
      int pixelByteOffset = sourceData.Stride - width * 3;

      byte* s = (byte*)sourceData.Scan0;
      byte* o = (byte*)outData.Scan0;
      for (int y = 0; y < height; ++y)
      {
        for (int x = 0; x < width; ++x)
        {
          HSL hsl = HSL.FromRGB(s[2], s[1], s[0]);
          // Hue is multiplied by a fifth of the factor: factor 5 leaves it unchanged and factor 10
          // turns 100 degrees into 200, with results wrapping at 360.
          hsl.Hue *= (factor * 0.2f);
          Color rgb = hsl.RGB;
          o[0] = rgb.B;
          o[1] = rgb.G;
          o[2] = rgb.R;

          s += 3;
          o += 3;
        }
        o += pixelByteOffset;
        s += pixelByteOffset;
      }
      source.UnlockBits(sourceData);
      target.UnlockBits(outData);
      if (source != original)
        source.Dispose();
      return target;
    }

    public static unsafe Bitmap Saturation(Bitmap source, float factor)
    {
      int width = source.Width;
      int height = source.Height;
      Rectangle bounds = new Rectangle(0, 0, width, height);
      Bitmap original = source;
      if (source.PixelFormat != PixelFormat.Format24bppRgb)
        source = source.Clone(bounds, PixelFormat.Format24bppRgb);
      Bitmap target = new Bitmap(width, height, PixelFormat.Format24bppRgb);
      BitmapData sourceData = source.LockBits(bounds, ImageLockMode.ReadOnly,
                                      PixelFormat.Format24bppRgb);
      BitmapData outData = target.LockBits(bounds, ImageLockMode.ReadWrite,
                                      PixelFormat.Format24bppRgb);
      // 3 bytes per pixel RGB
      int pixelByteOffset = sourceData.Stride - width * 3;

      byte* s = (byte*)sourceData.Scan0;
      byte* o = (byte*)outData.Scan0;
      for (int y = 0; y < height; ++y)
      {
        for (int x = 0; x < width; ++x)
        {
          HSL hsl = HSL.FromRGB(s[2], s[1], s[0]);
          // Factor 0 turns every pixel grey; the setter caps saturation at 1.
          hsl.Saturation *= factor;
          Color rgb = hsl.RGB;
          o[0] = rgb.B;
          o[1] = rgb.G;
          o[2] = rgb.R;

          s += 3;
          o += 3;
        }
        o += pixelByteOffset;
        s += pixelByteOffset;
      }
      source.UnlockBits(sourceData);
      target.UnlockBits(outData);
      if (source != original)
        source.Dispose();
      return target;
    }
  }
}
