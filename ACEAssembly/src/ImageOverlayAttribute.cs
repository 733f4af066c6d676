/*
 * Holds five image adjustment values; all setters except Brightness rescale the input before
 * storing it, so those getters return the rescaled value, not what was set.
 */
using System;

namespace ACEAssembly
{
    public class ImageOverlayAttribute
    {
        private Single fBrightness;
        private Single fContrast;
        private Single fGamma;
        private Single fHue;
        private Single fSaturation;

        // *---- Class Constructors ----*

        // constructor
        public ImageOverlayAttribute()
        { }




        // destructor
        ~ImageOverlayAttribute()
        { }

        #region property implementations

        public Single Brightness
        {
            set { this.fBrightness = value; }
            get { return this.fBrightness; }
        }

        public Single Contrast
        {
            // Splits at 100: setting 150 stores 50, while setting 50 stores (50 - 100) * 0.7 =
            // -35.
            set { this.fContrast = (value >= 100.0f) ? value - 100.0f : (value - 100.0f) * 0.7f; }
            get { return this.fContrast; }
        }

        public Single Gamma
        {
            // Setting 8 stores 3.
            set { this.fGamma = value * 3.0f / 8.0f; }
            get { return this.fGamma; }
        }

        public Single Hue
        {
            // Setting 0 stores 30 * 0.1001 = 3.003.
            set { this.fHue = (value + 30.0f) * 0.1001f; }
            get { return this.fHue; }
        }

        public Single Saturation
        {
            set { this.fSaturation = value * 4.0f; }
            get { return this.fSaturation; }
        }

        #endregion
    }
}
