/*
 * Holds one 8-bit Y, U, V sample and converts it to and from a System.Drawing Color with integer
 * formulas scaled by 256, clamping each channel to 0–255 on the way back.
 */
using System;
using System.Drawing;

namespace ACEAssembly
{
  public class YUV
  {
    public byte Y;
    public byte U;
    public byte V;

    public YUV(byte Y, byte U, byte V)
    {
      this.Y = Y;
      this.U = U;
      this.V = V;
    }

    public static YUV FromRGB(Color c)
    {
      // Adding 128 before the shift by 8 rounds the result; white gives (56100+128)>>8 = 219, plus
      // 16 is 235, and black gives 16.
      byte Y = (byte)(((66 * c.R + 129 * c.G + 25 * c.B + 128) >> 8) + 16);
      byte U = (byte)(((-38 * c.R - 74 * c.G + 112 * c.B + 128) >> 8) + 128);
      byte V = (byte)(((112 * c.R - 94 * c.G - 18 * c.B + 128) >> 8) + 128);

      return new YUV(Y, U, V);
    }

    public Color RGB
    {
      get
      {
        int C = this.Y - 16;
        int D = this.U - 128;
        int E = this.V - 128;

        byte R = (byte)(Math.Max(Math.Min(((298 * C + 409 * E + 128) >> 8), 255), 0));
        byte G = (byte)(Math.Max(Math.Min(((298 * C - 100 * D - 208 * E + 128) >> 8), 255), 0));
        byte B = (byte)(Math.Max(Math.Min(((298 * C + 516 * D + 128) >> 8), 255), 0));

        return Color.FromArgb(R, G, B);
      }
    }
  }
}
