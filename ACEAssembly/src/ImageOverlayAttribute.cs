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
            set { this.fContrast = (value >= 100.0f) ? value - 100.0f : (value - 100.0f) * (Single)0.7; }
            get { return this.fContrast; }
        }

        public Single Gamma
        {
            set { this.fGamma = value * (float)3.0 / (Single)8.0; }
            get { return this.fGamma; }
        }

        public Single Hue
        {
            set { this.fHue = (value + 30.0f) * (Single)0.1001; }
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
