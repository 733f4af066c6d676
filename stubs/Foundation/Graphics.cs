// Stand-in for the ACE CLI foundation's graphics caste and its OverDrive3 and DisplaysColour2 aspects
// (snapshot types shared by the runtime and its callers): only the members the parts call.
using System;
using PRIRETIA.ACE.CLI.Foundation;

namespace PRIRETIA.ACE.CLI.Caste.Graphics.Shared
{
    [Serializable]
    public partial class SGraphicsCaste : SCaste
    {
        public const string CasteName = "Graphics";
    }
}

namespace PRIRETIA.ACE.CLI.Aspect.OverDrive3.Graphics.Shared
{
    /// <summary>The OverDrive3 aspect: clocks (in units of 10 kHz) and the temperature (degrees C).</summary>
    [Serializable]
    public partial class SOverDrive3 : SAspect
    {
        public const string AspectName = "OverDrive3";

        public SFeature<SLimitedProperty<int>> CoreClock = new SFeature<SLimitedProperty<int>>();
        public SFeature<SLimitedProperty<int>> MemoryClock = new SFeature<SLimitedProperty<int>>();
        public SFeature<SProperty<int>> Temperature = new SFeature<SProperty<int>>();
    }

    /// <summary>The live OverDrive3 aspect: must be unlocked before each Put.</summary>
    public partial interface IAspect_OverDrive3 : IAspect
    {
        void Unlock(DateTime time);
    }
}

namespace PRIRETIA.ACE.CLI.Aspect.DisplaysColour2.Graphics.Shared
{
    /// <summary>Brightness, contrast and gamma of each colour channel.</summary>
    [Serializable]
    public partial struct ColourSetting
    {
        public float Brightness_Red;
        public float Brightness_Green;
        public float Brightness_Blue;
        public float Contrast_Red;
        public float Contrast_Green;
        public float Contrast_Blue;
        public float Gamma_Red;
        public float Gamma_Green;
        public float Gamma_Blue;
    }

    /// <summary>The DisplaysColour2 aspect: the colour of the desktop and of full-screen 3D.</summary>
    [Serializable]
    public partial class SDisplaysColour2 : SAspect
    {
        public const string AspectName = "DisplaysColour2";

        public SFeature<SProperty<ColourSetting>> Desktop = new SFeature<SProperty<ColourSetting>>();
        public SFeature<SProperty<ColourSetting>> FullScreen3D = new SFeature<SProperty<ColourSetting>>();
    }
}
