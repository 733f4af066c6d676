using System;
using System.Runtime.InteropServices;

namespace C4
{
    /// <summary>
    /// Interface of a connection point returned to the client
    /// </summary>
    [Guid("19B876C2-3767-4b96-912D-740C195F599D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IC4ConnectionPoint
    {
        /// <summary>
        /// Destroys the connection point
        /// </summary>
        [DispId(1)]
        void Destroy();
    }
}
