/*
 * Checks the ACEAssembly colour helpers. It compares whole-bitmap luminance, hue and saturation
 * changes against the same HSL arithmetic done per pixel, and tests HSL wrapping and clamping and
 * YUV conversion with its clamping. It also covers the ProcAmpControl brightness, contrast,
 * saturation, hue and gamma steps, and the conversions in ImageOverlayAttribute and
 * DisplayColorProfile. Colours are compared through ToArgb.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ACEAssembly;
using NUnit.Framework;

namespace PRIRETIA.ACE.Tests
{
    [TestFixture]
    public class ColourTests
    {
        /// <summary>
        /// Comparing ToArgb values avoids Color equality, which also compares whether a colour is
        /// named. A known colour such as Color.White therefore still matches the same value built
        /// by FromArgb.
        /// </summary>
        static void AreEqual(Color expected, Color actual, string what)
        {
            Assert.AreEqual(expected.ToArgb(), actual.ToArgb(), what + ": " + expected + " / " + actual);
        }

        // 5 pixels wide, so 24-bit rows are padded (15 bytes in a 16-byte stride)
        static Bitmap Source(PixelFormat format, Color[] colours)
        {
            // Two rows of five pixels: colour i goes to x = i % 5, y = i / 5, so the tenth colour
            // lands at (4, 1).
            Bitmap bitmap = new Bitmap(5, 2, format);
            // SetPixel cannot write indexed formats, so the 8-bit case fills the palette and
            // writes each pixel's index byte directly.
            if (format != PixelFormat.Format8bppIndexed)
            {
                for (int i = 0; i < colours.Length; i++)
                    bitmap.SetPixel(i % 5, i / 5, colours[i]);
                return bitmap;
            }
            // Palette returns a copy, so the changed entries take effect only once the copy is
            // assigned back.
            ColorPalette palette = bitmap.Palette;
            for (int i = 0; i < colours.Length; i++)
                palette.Entries[i] = colours[i];
            bitmap.Palette = palette;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, 5, 2), ImageLockMode.WriteOnly, format);
            for (int i = 0; i < colours.Length; i++)
                Marshal.WriteByte(data.Scan0, (i / 5) * data.Stride + i % 5, (byte)i);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        [Test]
        public void ColorSpaceScalesEveryPixelOfAnyFormatAndPaddedRows()
        {
            Color[] colours = new Color[10];
            for (int i = 0; i < 10; i++)
                colours[i] = Color.FromArgb(25 * i, 200 - 20 * i, (70 * i) % 256);
            foreach (PixelFormat format in new[] { PixelFormat.Format24bppRgb, PixelFormat.Format32bppArgb, PixelFormat.Format8bppIndexed })
            {
                Bitmap source = Source(format, colours);
                // The expected pixels are computed per colour from HSL: luminance scaled by 1.5,
                // hue doubled for the argument 10, and saturation 0 leaving three equal channels.
                Bitmap luminance = ColorSpace.Luminance(source, 1.5f);
                Bitmap hue = ColorSpace.Hue(source, 10f);
                Bitmap saturation = ColorSpace.Saturation(source, 0f);
                for (int i = 0; i < 10; i++)
                {
                    int x = i % 5, y = i / 5;
                    HSL hsl = HSL.FromRGB(colours[i]);
                    hsl.Luminance *= 1.5f;
                    AreEqual(hsl.RGB, luminance.GetPixel(x, y), format + " luminance " + i);
                    hsl = HSL.FromRGB(colours[i]);
                    hsl.Hue *= 2f;
                    AreEqual(hsl.RGB, hue.GetPixel(x, y), format + " hue " + i);
                    Color grey = saturation.GetPixel(x, y);
                    Assert.IsTrue(grey.R == grey.G && grey.G == grey.B, format + " saturation " + i + ": " + grey);
                }
            }
        }

        [Test]
        public void HslWrapsClampsAndConvertsToRgb()
        {
            // Hue wraps into 0 to 360, so 400 becomes 40 and -30 becomes 330, while saturation and
            // luminance are clamped to 0 to 1.
            HSL hsl = new HSL(400, 1.5f, -1);
            Assert.AreEqual(40f, hsl.Hue);
            Assert.AreEqual(330f, new HSL(-30, 1, 0.5f).Hue);
            Assert.AreEqual(1f, hsl.Saturation);
            Assert.AreEqual(0f, hsl.Luminance);
            AreEqual(Color.FromArgb(0, 0, 0), hsl.RGB, "luminance 0");
            hsl.Luminance = 2;
            Assert.AreEqual(1f, hsl.Luminance);
            hsl.Saturation = -1;
            Assert.AreEqual(0f, hsl.Saturation);

            // Channels are scaled by 255 and truncated, so 0.5 gives 127.5 and then 127.
            AreEqual(Color.FromArgb(127, 127, 127), new HSL(90, 0, 0.5f).RGB, "grey");
            AreEqual(Color.FromArgb(255, 0, 0), new HSL(0, 1, 0.5f).RGB, "red");
            AreEqual(Color.FromArgb(0, 255, 0), new HSL(120, 1, 0.5f).RGB, "green");
            AreEqual(Color.FromArgb(0, 0, 255), new HSL(240, 1, 0.5f).RGB, "blue");
            // Hue 30 is halfway up the ramp from red to yellow, so green is 127. Hue 210 is
            // halfway down from cyan to blue.
            AreEqual(Color.FromArgb(255, 127, 0), new HSL(30, 1, 0.5f).RGB, "rising ramp");
            AreEqual(Color.FromArgb(0, 127, 255), new HSL(210, 1, 0.5f).RGB, "falling ramp");
            // Above luminance 0.5 the colour mixes toward white, so 0.75 at full saturation gives
            // 255, 127, 127.
            AreEqual(Color.FromArgb(255, 127, 127), new HSL(0, 1, 0.75f).RGB, "luminance above 0.5");
            // The round trip loses one step in green and blue, 100 to 99 and 50 to 49, through
            // truncation.
            AreEqual(Color.FromArgb(200, 99, 49), HSL.FromRGB(200, 100, 50).RGB, "round trip");
        }

        [Test]
        public void YuvConvertsBothWaysAndClamps()
        {
            YUV white = YUV.FromRGB(Color.White);
            // White maps to Y 235 and black to Y 16, both with U and V at 128, so neither carries
            // chroma.
            Assert.AreEqual(new byte[] { 235, 128, 128 }, new[] { white.Y, white.U, white.V });
            YUV black = YUV.FromRGB(Color.Black);
            Assert.AreEqual(new byte[] { 16, 128, 128 }, new[] { black.Y, black.U, black.V });
            YUV red = YUV.FromRGB(Color.Red);
            Assert.AreEqual(new byte[] { 82, 90, 240 }, new[] { red.Y, red.U, red.V });

            AreEqual(Color.White, white.RGB, "white");
            AreEqual(Color.Black, black.RGB, "black");
            // Converting red back gives green 1, a rounding difference in the reverse conversion.
            AreEqual(Color.FromArgb(255, 1, 0), red.RGB, "red");
            // An out-of-range Y clamps each channel into 0 to 255 instead of wrapping.
            AreEqual(Color.FromArgb(255, 255, 255), new YUV(255, 128, 128).RGB, "clamped high");
            AreEqual(Color.FromArgb(0, 0, 0), new YUV(0, 128, 128).RGB, "clamped low");
        }

        [Test]
        public void ProcAmpControlAppliesBcshAndGamma()
        {
            AreEqual(Color.White, ProcAmpControl.RGBToYUV(Color.White).YUVtoRGB, "white round trip");
            // a sample without chroma stays grey in every channel
            for (int y = 16; y <= 235; y++)
            {
                Color grey = new ProcAmpControl((byte)y, 128, 128).YUVtoRGB;
                Assert.IsTrue(grey.R == grey.G && grey.G == grey.B, "Y " + y + ": " + grey);
            }

            // contrast 1.2, brightness 10: Y 100 becomes floor(126.8) = 126, which is grey 128
            ProcAmpControl pac = new ProcAmpControl(100, 128, 128);
            // BCSHSet takes brightness, contrast, saturation and hue in that order. BCSHApplyY
            // applies the luma part and BCSHApplyUV the chroma part.
            pac.BCSHSet(10, 1.2f, 1, 0);
            pac.BCSHApplyY();
            pac.BCSHApplyUV();
            AreEqual(Color.FromArgb(128, 128, 128), pac.YUVtoRGB, "contrast and brightness");

            // hue 90 turns (U, V) = (168, 108) into (108, 88)
            pac = new ProcAmpControl(128, 168, 108);
            pac.BCSHSet(0, 1, 1, 90);
            pac.BCSHApplyUV();
            AreEqual(new ProcAmpControl(128, 108, 88).YUVtoRGB, pac.YUVtoRGB, "hue");

            // Saturation 0 pulls U and V to 128, leaving the grey of Y 128.
            pac = new ProcAmpControl(128, 168, 108);
            pac.BCSHSet(0, 1, 0, 0);
            pac.BCSHApplyUV();
            AreEqual(new ProcAmpControl(128, 128, 128).YUVtoRGB, pac.YUVtoRGB, "saturation 0");

            // Contrast 3 drives U 240 to (240 - 128) * 3 + 128 = 464 and V 16 to -208, and
            // brightness -1000 sends Y below zero. All three clamp to 255 or 0.
            pac = new ProcAmpControl(235, 240, 16);
            pac.BCSHSet(-1000, 3, 3, 0);
            pac.BCSHApplyY();
            pac.BCSHApplyUV();
            AreEqual(new ProcAmpControl(0, 255, 0).YUVtoRGB, pac.YUVtoRGB, "clamped");

            pac = new ProcAmpControl();
            // RGBtoYUV stores the converted sample in the instance, and with no gamma set, reading
            // it back gives the input.
            pac.RGBtoYUV(64, 64, 64);
            AreEqual(Color.FromArgb(64, 64, 64), pac.YUVtoRGB, "no gamma set");
            // Gamma 2 works on the value read back: 64 / 255 is about 0.251, whose square root,
            // about 0.501, is 128. White stays 255 and gamma 1 changes nothing.
            pac.SetOverlayGamma(2);
            AreEqual(Color.FromArgb(128, 128, 128), pac.YUVtoRGB, "gamma 2");
            pac.RGBtoYUV(255, 255, 255);
            AreEqual(Color.White, pac.YUVtoRGB, "gamma 2 white");
            pac.SetOverlayGamma(1);
            pac.RGBtoYUV(64, 64, 64);
            AreEqual(Color.FromArgb(64, 64, 64), pac.YUVtoRGB, "gamma 1");
            // The gamma can also be set after the sample was made by the static RGBToYUV.
            pac = ProcAmpControl.RGBToYUV(Color.FromArgb(64, 64, 64));
            pac.SetOverlayGamma(2);
            AreEqual(Color.FromArgb(128, 128, 128), pac.YUVtoRGB, "gamma 2 after RGBToYUV");
        }

        [Test]
        public void ImageOverlayAttributeConvertsSettings()
        {
            ImageOverlayAttribute attribute = new ImageOverlayAttribute();
            attribute.Contrast = 150;
            // Each setter stores a converted value, so the getter does not return what was set:
            // contrast 150 reads 50, and 50 reads about -35.
            Assert.AreEqual(50f, attribute.Contrast);
            attribute.Contrast = 50;
            Assert.AreEqual(-35f, attribute.Contrast, 1e-4);
            attribute.Gamma = 8;
            Assert.AreEqual(3f, attribute.Gamma);
            attribute.Hue = 70;
            Assert.AreEqual(10.01f, attribute.Hue, 1e-4);
            attribute.Saturation = 0.5f;
            Assert.AreEqual(2f, attribute.Saturation);
        }

        [Test]
        public void DisplayColorProfileIsNotDefaultWhenAnyCurrentValueDiffers()
        {
            // Brightness 0, contrast 100 and gamma 1 are given for each colour, for the desktop
            // and for 3D full screen alike. Setting only the contrast and gamma currents to those
            // values makes the profile default, so its brightness currents already match; one
            // brightness change to 4 flips it back.
            DisplayColorProfile profile = new DisplayColorProfile("Default", 0, 0, 0, 100, 100, 100, 1, 1, 1, 0, 0, 0, 100, 100, 100, 1, 1, 1);
            Assert.IsTrue(profile.NotDefault);
            profile.SetContrastRedCurrent(100); profile.SetContrastGreenCurrent(100); profile.SetContrastBlueCurrent(100);
            profile.SetGammaRedCurrent(1); profile.SetGammaGreenCurrent(1); profile.SetGammaBlueCurrent(1);
            profile.Set3DFullScreenContrastRedCurrent(100); profile.Set3DFullScreenContrastGreenCurrent(100);
            profile.Set3DFullScreenContrastBlueCurrent(100);
            profile.Set3DFullScreenGammaRedCurrent(1); profile.Set3DFullScreenGammaGreenCurrent(1);
            profile.Set3DFullScreenGammaBlueCurrent(1);
            Assert.IsFalse(profile.NotDefault);
            Assert.IsFalse(profile.GetNotDefault());
            profile.Set3DFullScreenBrightnessBlueCurrent(4);
            Assert.IsTrue(profile.NotDefault);
            Assert.IsTrue(profile.GetNotDefault());
        }
    }
}
