using System;

namespace C4
{
    /// <summary>
    /// Type of the apply operation
    /// </summary>
    public enum C4ApplyType
    {
        NotRestorable = 0,
        Restorable = 1
    }

    /// <summary>
    /// Type of the connection point
    /// </summary>
    public enum C4ConnectionPointType
    {
        Dual = 0,
        Dispatch = 1
    }

    /// <summary>
    /// error code enum , used to return back from a method in form of hresult 
    /// </summary>
    public enum C4Errors
    {
        /// <summary>
        /// COM error code indicating error in cast operations
        /// </summary>
        HRESULT_NO_CAST = unchecked((int)0x80040301),

        /// <summary>
        /// COM error code indicating error in adapter operations
        /// </summary>
        HRESULT_NO_ADAPTER = unchecked((int)0x80040302),

        /// <summary>
        /// COM error code indicating error in aspect operations
        /// </summary>
        HRESULT_NO_ASPECT = unchecked((int)0x80040303),

        /// <summary>
        /// COM error code indicating error in feature operations
        /// </summary>
        HRESULT_NO_FEATURE = unchecked((int)0x80040304),

        /// <summary>
        /// COM error code indicating error in property operations
        /// </summary>
        HRESULT_NO_PROPERTY = unchecked((int)0x80040305),

        /// <summary>
        /// COM error code indicating general error condition
        /// </summary>
        HRESULT_ERROR = unchecked((int)0x80040306),

        /// <summary>
        /// COM error code indicating error in an invalid argument
        /// </summary>
        HRESULT_INVALID_ARGS = unchecked((int)0x80040307),

        /// <summary>
        /// COM error code indicating error if the connection point is destroyed
        /// already
        /// </summary>
        HRESULT_CP_DESTROYED = unchecked((int)0x80040308)
    }

    /// <summary>
    /// Type of the runtime events
    /// </summary>
    public enum C4RuntimeEventType
    {
        RuntimeChanged = 2,
        RuntimeUpdated = 3,
        LanguageChanged = 4
    }

    /// <summary>
    /// Type of the value events
    /// </summary>
    public enum C4ValueEventType
    {
        Changed = 0,
        Updated = 1
    }
}
