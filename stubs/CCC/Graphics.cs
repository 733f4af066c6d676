// Stand-in for the CCC runtime's graphics caste: one adapter over the stand-in GraphicsDevice, with
// the OverDrive3 aspect (clocks, temperature) and the DisplaysColour2 aspect (desktop and 3D colours).
using System;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Caste.Graphics.Shared;
using PRIRETIA.ACE.CLI.Aspect.OverDrive3.Graphics.Shared;
using PRIRETIA.ACE.CLI.Aspect.DisplaysColour2.Graphics.Shared;

namespace PRIRETIA.ACE.CCC
{
    public static partial class GraphicsCaste
    {
        public static Caste Create()
        {
            Caste caste = new Caste(SGraphicsCaste.CasteName);
            Adapter adapter = new Adapter(caste, "Adapter0");
            GraphicsDevice device = new GraphicsDevice();
            new DisplaysColour2Aspect(adapter, device);
            new OverDrive3Aspect(adapter, device);
            return caste;
        }
    }

    /// <summary>Clocks and temperature; each Put must follow an Unlock.</summary>
    public partial class OverDrive3Aspect : Aspect, IAspect_OverDrive3
    {
        readonly GraphicsDevice Device_;
        int CoreClockRequested_;
        int MemoryClockRequested_;
        bool Unlocked_;

        public OverDrive3Aspect(Adapter adapter, GraphicsDevice device) : base(adapter, SOverDrive3.AspectName)
        {
            Device_ = device;
            CoreClockRequested_ = device.CoreClock;
            MemoryClockRequested_ = device.MemoryClock;
        }

        public void Unlock(DateTime time)
        {
            lock (this)
            {
                Unlocked_ = true;
            }
        }

        protected override SAspect Snapshot()
        {
            SOverDrive3 aspect = new SOverDrive3();
            Fill(aspect.CoreClock.Control, Device_.CoreClock, CoreClockRequested_, GraphicsDevice.CoreClockDefault, GraphicsDevice.CoreClockMin, GraphicsDevice.CoreClockMax);
            Fill(aspect.MemoryClock.Control, Device_.MemoryClock, MemoryClockRequested_, GraphicsDevice.MemoryClockDefault, GraphicsDevice.MemoryClockMin, GraphicsDevice.MemoryClockMax);
            aspect.Temperature.Control.Current = aspect.Temperature.Control.Requested = aspect.Temperature.Control.Default = Device_.Temperature;
            return aspect;
        }

        protected override void Keep(SAspect aspect)
        {
            if (!Unlocked_)
            {
                throw new InvalidOperationException(InstanceName + " is locked: Unlock it before each Put");
            }
            Unlocked_ = false;
            SOverDrive3 overDrive3 = (SOverDrive3)aspect;
            CoreClockRequested_ = overDrive3.CoreClock.Control.Requested;
            MemoryClockRequested_ = overDrive3.MemoryClock.Control.Requested;
        }

        protected override void ApplyRequested()
        {
            Device_.CoreClock = CoreClockRequested_;
            Device_.MemoryClock = MemoryClockRequested_;
        }

        static void Fill(SLimitedProperty<int> property, int current, int requested, int defaultValue, int min, int max)
        {
            property.Current = current;
            property.Requested = requested;
            property.Default = defaultValue;
            property.MinLimit = min;
            property.MaxLimit = max;
        }
    }

    /// <summary>Colour of the desktop and of full-screen 3D.</summary>
    public partial class DisplaysColour2Aspect : Aspect
    {
        readonly GraphicsDevice Device_;
        ColourSetting DesktopRequested_;
        ColourSetting FullScreen3DRequested_;

        public DisplaysColour2Aspect(Adapter adapter, GraphicsDevice device) : base(adapter, SDisplaysColour2.AspectName)
        {
            Device_ = device;
            DesktopRequested_ = device.Desktop;
            FullScreen3DRequested_ = device.FullScreen3D;
        }

        protected override SAspect Snapshot()
        {
            SDisplaysColour2 aspect = new SDisplaysColour2();
            aspect.Desktop.Control.Current = Device_.Desktop;
            aspect.Desktop.Control.Requested = DesktopRequested_;
            aspect.Desktop.Control.Default = GraphicsDevice.Neutral;
            aspect.FullScreen3D.Control.Current = Device_.FullScreen3D;
            aspect.FullScreen3D.Control.Requested = FullScreen3DRequested_;
            aspect.FullScreen3D.Control.Default = GraphicsDevice.Neutral;
            return aspect;
        }

        protected override void Keep(SAspect aspect)
        {
            SDisplaysColour2 displaysColour2 = (SDisplaysColour2)aspect;
            DesktopRequested_ = displaysColour2.Desktop.Control.Requested;
            FullScreen3DRequested_ = displaysColour2.FullScreen3D.Control.Requested;
        }

        protected override void ApplyRequested()
        {
            Device_.Desktop = DesktopRequested_;
            Device_.FullScreen3D = FullScreen3DRequested_;
        }
    }
}
