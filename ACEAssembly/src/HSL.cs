/*
 * Stores a colour as hue in degrees plus saturation and luminance from 0 to 1, filled from Color's
 * own hue, saturation and brightness, and turns it back into RGB through the intermediate values p
 * and q; the setters keep every stored value in range, so callers may scale a component freely.
 */
using System;
using System.Drawing;

namespace ACEAssembly
{
  public class HSL
  {
    private float h;
    // saturation
    private float s;
    // luminance
    private float l;

    private HSL()
    {
    }


    public static HSL FromRGB(byte red, byte green, byte blue)
    {
      return FromRGB(Color.FromArgb(red, green, blue));
    }

    public static HSL FromRGB(Color c)
    {
      return new HSL(c.GetHue(), c.GetSaturation(), c.GetBrightness());
    }

    public HSL(float hue, float saturation, float luminance)
    {
      Hue = hue;
      Saturation = saturation;
      Luminance = luminance;
    }

    // corrects hue value
    public float Hue
    {
      get
      {
        return h;
      }
      set
      {
        // The value wraps at 360 either way, so 400 becomes 40 and -30 becomes 330.
        h = ((value % 360) + 360) % 360;
      }
    }

    // corrects saturation value
    public float Saturation
    {
      get
      {
        return s;
      }
      set
      {
        // Out-of-range results are clamped, so 0.8 scaled by 1.5 is stored as 1.
        s = Math.Max(Math.Min(1, value), 0);
      }
    }
    // corrects luminance value
    public float Luminance
    {
      get
      {
        return l;
      }
      set
      {
        l = Math.Max(Math.Min(1, value), 0);
      }
    }

    // converts HSL color space to RGB
    public Color RGB
    {
      get
      {
        double r = 0;
        double g = 0;
        double b = 0;
        if (l == 0)
        {
          r = g = b = 0;
        }
        else
        {
          if (s == 0)
          {
            r = g = b = l;
          }
          else
          {
            double[] temp = new double[3];

            // For l 0.5 and s 1, q is 1 and p is 0, the top and bottom of each channel's ramp.
            double q = l <= 0.5 ? l * (1.0 + s) : l + s - (s * l);
            double p = 2 * l - q;

            double Hk = (double)h / 360;

            // Each channel samples the hue circle a third of a turn apart, and the wrap below
            // folds them back into 0..1; hue 0 gives red at 1/3, green at 0 and blue at 2/3.
            temp[0] = Hk + 1.0 / 3.0;
            temp[1] = Hk;
            temp[2] = Hk - 1.0 / 3.0;

            double[] color = new double[3];
            for (int i = 0; i < 3; i++)
            {
              if (temp[i] < 0)
              {
                temp[i]++;
              }
              if (temp[i] > 1)
              {
                temp[i]--;
              }

              // Piecewise ramp: rising from p in the first sixth, flat at q up to one half,
              // falling back to p by two thirds, then p; with the example above, red is 1, green 0
              // and blue 0.
              if (6 * (temp[i]) < 1)
              {
                color[i] = p + ((q - p) * 6 * (temp[i]));
              }
              else
              {
                if (2 * (temp[i]) < 1)
                {
                  color[i] = q;
                }
                else
                {
                  if (3 * (temp[i]) < 2)
                  {
                    color[i] = p + ((q - p) * 6 * ((2.0 / 3.0) - temp[i]));
                  }
                  else
                  {
                    color[i] = p;
                  }
                }
              }
            }

            r = color[0];
            g = color[1];
            b = color[2];
          }
        }
        // The cast truncates, so a channel of 0.5 becomes 127 rather than 128.
        return Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));
      }
    }

    private static byte toRGB(float rm1, float rm2, float rh)
    {
      if (rh > 360.0f)
        rh -= 360.0f;
      else if (rh < 0.0f)
        rh += 360;

      if (rh < 60.0f)
        rm1 = rm1 + (rm2 - rm1) * rh / 60.0f;
      else if (rh < 180.0f)
        rm1 = rm2;
      else if (rh < 240.0f)
        rm1 = rm1 + (rm2 - rm1) * (240.0f - rh) / 60.0f;

      return (byte)(rm1 * 255);
    }


  }
}
