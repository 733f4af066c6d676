using System;
using System.Runtime.InteropServices;

namespace C4
{
    /// <summary>
    /// Interface to handle Connection Points in dual manner
    /// </summary>
    [Guid("3329EF34-6CB2-4d99-9AEC-2EBE1F023AF7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IC4DualConnectionPoint
    {
        [DispId(1)]
        void HandleEvent(string sEvent);
    }
}
