/*
 * Holds one YUV sample and applies brightness, contrast, saturation and hue to it. BCSHSet must
 * run first to precompute the per-frame terms. BCSHApplyY and BCSHApplyUV then rewrite y, u and v
 * in place, and YUVtoRGB converts the result back, passing each channel through the gamma table
 * from SetOverlayGamma when one exists.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ACEAssembly
{
  public class ProcAmpControl
  {
    //================================================
    // BCSH/Gamma Control

    // Brightness/Contrast/Saturation/Hue
    // Contrast, Saturation, and Hue are constant values in each frame.
    private float bcshContrast;
    private float bcshFixedTermY;
    private float bcshFixedTermSin;
    private float bcshFixedTermCos;
    private float bcshFixedTerm3;
    private float bcshFixedTerm4;

    /// <summary>
    /// The value of π/180, turning hue degrees into radians.
    /// </summary>
    private double radCoeff = 0.0174532925199432957;
    private byte y;
    private byte u;
    private byte v;

    rgbTriple[] overlayRGB;
    private bool overlayGammaApplied = false;

    public ProcAmpControl()
    {
      // Only this constructor allocates the gamma table up front; SetOverlayGamma allocates it for
      // instances from the byte constructor or RGBToYUV. YUVtoRGB skips the lookup until it is set.
      overlayRGB = new rgbTriple[256];
    }

    public ProcAmpControl(byte y, byte u, byte v)
    {
      this.y = y;
      this.u = u;
      this.v = v;
    }

    // converts current YUV-encoded color to RGB color space
    // NOTE: will be corrupted if the YUV values are changed
    // using the BSCHApply methods
    public Color YUVtoRGB
    {
      get
      {
        float c = y - 16;
        float d = u - 128;
        float e = v - 128;

        byte R = (byte)Math.Max(Math.Min(1.1643835f * c + e * 1.5960271f + 0.5f, 255), 0);
        byte G = (byte)Math.Max(Math.Min(1.1643835f * c - d * 0.3917616f - e * 0.8129681f + 0.5f, 255), 0);
        byte B = (byte)Math.Max(Math.Min(1.1643835f * c + d * 2.017231f + 0.5f, 255), 0);

        if (overlayGammaApplied && overlayRGB != null)
        {
          R = overlayRGB[R].rgbtRed;
          G = overlayRGB[G].rgbtGreen;
          B = overlayRGB[B].rgbtBlue;
        }
        return Color.FromArgb(R, G, B);
      }
    }

    public void RGBtoYUV(byte R, byte G, byte B)
    {
      // The added 0.5 rounds before the byte cast; across 0..255 inputs, y stays within 16..235
      // and u and v within 16..240.
      y = (byte)(0.25781 * R + 0.5039 * G + 0.0977 * B + 0.5 + 16.0);
      u = (byte)(-0.1484 * R - 0.289 * G + 0.4375 * B + 0.5 + 128.0);
      v = (byte)(0.43752 * R - 0.3672 * G - 0.07 * B + 0.5 + 128.0);
    }

    // converts RGB color to YUV color space
    public static ProcAmpControl RGBToYUV(Color c)
    {
      byte y = (byte)(0.25781 * c.R + 0.5039 * c.G + 0.0977 * c.B + 0.5 + 16.0);
      byte u = (byte)(-0.1484 * c.R - 0.289 * c.G + 0.4375 * c.B + 0.5 + 128.0);
      byte v = (byte)(0.43752 * c.R - 0.3672 * c.G - 0.07 * c.B + 0.5 + 128.0);

      return new ProcAmpControl(y, u, v);
    }

    public void BCSHSet(float fBrightness, float fContrast, float fSaturation, float fHue)
    {
      this.bcshContrast = fContrast;
      // This makes Y' = contrast·(Y−16) + 16 + brightness, so contrast 1 and brightness 0 leave Y
      // unchanged.
      bcshFixedTermY = 16f + fBrightness - 16f * fContrast;
      bcshFixedTermSin = (float)Math.Sin(fHue * radCoeff) * fContrast * fSaturation;
      bcshFixedTermCos = (float)Math.Cos(fHue * radCoeff) * fContrast * fSaturation;
      // Expanded, U' = cs·(cos·(U−128) + sin·(V−128)) + 128 and V' = cs·(cos·(V−128) −
      // sin·(U−128)) + 128, with cs = contrast·saturation: the chroma is rotated around 128 by the
      // hue angle.
      bcshFixedTerm3 = 128f - 128f * bcshFixedTermSin - 128f * bcshFixedTermCos;
      bcshFixedTerm4 = 128f + 128f * bcshFixedTermSin - 128f * bcshFixedTermCos;
    }

    public void BCSHApplyY()
    {
      // Transform function :
      // U = bU * U + gU * V + rU
      // V = bV * U + gV * V + rV
      // Y = bY * Y + rY

      // contrast * Y + fixedTermY
      float f = bcshContrast * y + bcshFixedTermY;
      // Example: contrast 1.2, brightness 10 and y 200 give 240 + 6.8 = 246.8, which is floored to
      // 246.
      if (f > 255)
        f = 255;
      else if (f < 0)
        f = 0;
      y = (byte)Math.Floor(f);
    }

    public void BCSHApplyUV()
    {
      // Transform function :
      // U = bU * U + gU * V + rU
      // V = bV * U + gV * V + rV
      // Y = bY * Y + rY

      // contrast*cos()*u + contrast*sin()*v + fixedTerm3
      float f = bcshFixedTermCos * u + bcshFixedTermSin * v + bcshFixedTerm3;

      // contrast*cos()*v - contrast*sin()*u + fixedTerm4
      float g = bcshFixedTermCos * v - bcshFixedTermSin * u + bcshFixedTerm4;

      // Bound check for U and V comps.
      if (f > 255)
        f = 255;
      else if (f < 0)
        f = 0;
      if (g > 255)
        g = 255;
      else if (g < 0)
        g = 0;
      // Flooring after the clamp keeps both results in 0..255.
      u = (byte)Math.Floor(f);
      v = (byte)Math.Floor(g);
    }

    public void SetOverlayGamma(float fGamma)
    {
      if (overlayRGB == null)
        overlayRGB = new rgbTriple[256];
      overlayGammaApplied = true;
      for (int i = 0; i < 256; i++)
      {
        // Entry i is round(255·(i/255)^(1/gamma)), the same curve for all three channels; gamma 2
        // maps 64 to 128 and brightens mid-tones, while 0 and 255 stay put.
        overlayRGB[i].rgbtRed =
          (byte)Math.Min(255, (255.0 * Math.Pow((i / 255.0), 1.0 / fGamma) + 0.5));
        overlayRGB[i].rgbtGreen =
          (byte)Math.Min(255, (255.0 * Math.Pow((i / 255.0), 1.0 / fGamma) + 0.5));
        overlayRGB[i].rgbtBlue =
          (byte)Math.Min(255, (255.0 * Math.Pow((i / 255.0), 1.0 / fGamma) + 0.5));
      }
    }
  }
}
