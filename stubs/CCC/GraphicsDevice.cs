// Stand-in for the graphics device behind the runtime's graphics adapter: fixed clock defaults and
// limits (units of 10 kHz), a temperature reading (degrees C), and the clocks and colours last applied.
using PRIRETIA.ACE.CLI.Aspect.DisplaysColour2.Graphics.Shared;

namespace PRIRETIA.ACE.CCC
{
    public partial class GraphicsDevice
    {
        public const int CoreClockDefault = 50000;
        public const int CoreClockMin = 30000;
        public const int CoreClockMax = 70000;
        public const int MemoryClockDefault = 40000;
        public const int MemoryClockMin = 20000;
        public const int MemoryClockMax = 50000;

        public int Temperature = 55;

        public int CoreClock = CoreClockDefault;
        public int MemoryClock = MemoryClockDefault;
        public ColourSetting Desktop = Neutral;
        public ColourSetting FullScreen3D = Neutral;

        /// <summary>The colours the device starts with: no brightness offset, contrast 100, gamma 1.</summary>
        public static ColourSetting Neutral
        {
            get
            {
                ColourSetting colour = new ColourSetting();
                colour.Contrast_Red = colour.Contrast_Green = colour.Contrast_Blue = 100;
                colour.Gamma_Red = colour.Gamma_Green = colour.Gamma_Blue = 1.0f;
                return colour;
            }
        }
    }
}
