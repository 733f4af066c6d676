using System;
using System.Runtime.InteropServices;

namespace C4
{
    /// <summary>
    /// Interface to handle Connection Points in dispatch manner
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("D21E4F5B-0087-49c3-816B-F51761555325")]
    public interface IC4DispatchConnectionPoint
    {
        [DispId(1)]
        void HandleEvent(string sEvent);
    }
}
