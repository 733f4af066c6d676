using System;
using System.Runtime.InteropServices;

namespace C4
{
    /// <summary>
    /// COM interface exposed to the users of the runtime
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("61B50EA8-AD48-4fac-A0F0-3765CDB1F57D")]
    public interface IC4User
    {
        /// <summary>
        /// Indicates whether the runtime is connected
        /// </summary>
        [DispId(1)]
        bool IsConnected();

        /// <summary>
        /// Method to obtain the value for a specific constant or global</summary>
        [DispId(2)]
        string GetValue(string sValueID);

        /// <summary>
        /// Method to set the value for a global constant</summary>
        [DispId(3)]
        string SetValue(string sValueID, string sValue);

        /// <summary>
        /// Method to retrieve the currently configured list of casts.
        /// </summary>
        [DispId(4)]
        string[] GetConfig();

        [DispId(5)]
        string GetCurrent(string castName, string featureName, string propertyName);

        [DispId(6)]
        string GetCurrent(string castName, string adapterName, string featureName, string propertyName);

        [DispId(7)]
        string GetCurrent(string castName, string adapterName, string aspectName, string featureName,
                                        string propertyName);

        [DispId(8)]
        string GetRequested(string castName, string featureName, string propertyName);

        [DispId(9)]
        string GetRequested(string castName, string adapterName, string featureName, string propertyName);

        [DispId(10)]
        string GetRequested(string castName, string adapterName, string aspectName,
                                        string featureName, string propertyName);

        [DispId(11)]
        string GetDefault(string castName, string featureName, string propertyName);

        [DispId(12)]
        string GetDefault(string castName, string adapterName, string featureName, string propertyName);

        [DispId(13)]
        string GetDefault(string castName, string adapterName, string aspectName, string featureName,
                                        string propertyName);

        [DispId(14)]
        void SetRequested(string castName, string featureName, string propertyName, string sValue);

        [DispId(15)]
        void SetRequested(string castName, string adapterName, string featureName, string propertyName,
                                string sValue);

        [DispId(16)]
        void SetRequested(string castName, string adapterName, string aspectName, string featureName,
                                    string propertyName, string sValue);

        [DispId(17)]
        void Apply();

        [DispId(18)]
        void Apply(C4ApplyType applyType);

        [DispId(19)]
        void Cancel();

        /// <summary>
        /// Returns the full data of the runtime
        /// </summary>
        [DispId(20)]
        string GetFullData();

        [DispId(21)]
        void Revert();

        [DispId(22)]
        void Factory();

        [DispId(23)]
        void Refresh();

        /// <summary>
        /// Returns a connection point for value events of a cast
        /// </summary>
        [DispId(24)]
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType,
                                                string castName);

        /// <summary>
        /// Returns a connection point for value events of an adapter
        /// </summary>
        [DispId(25)]
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType,
                                                string castName, string adapterName);

        /// <summary>
        /// Returns a connection point for value events of an aspect
        /// </summary>
        [DispId(26)]
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType,
                                                string castName, string adapterName, string aspectName);

        /// <summary>
        /// Returns a connection point for runtime events
        /// </summary>
        [DispId(27)]
        IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4RuntimeEventType eventType);
    }
}
