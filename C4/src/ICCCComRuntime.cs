using System;

using PRIRETIA.ACE.CLI.Foundation;

namespace C4
{
    /// <summary>
    /// Delegate signature for event handling and client need to implement the method
    /// delegated to this prototype.
    /// </summary>
    public delegate void RuntimeEventDelegate(string sEvent);

    /// <summary>
    /// Interface for CCA
    /// </summary>
    public interface ICCCComRuntime
    {
        bool Connected
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the CCA Reference to be used for the calls
        /// </summary>
        /// <param name="iRuntime">ICOM - CCA runtime Object</param>
        /// <returns></returns>
        bool SetCCCReference(ICOM iRuntime);
        
        /// <summary>
        /// Method to be called before shutting down the instance of CCA
        /// </summary>
        void ShutDown();

        /// <summary>
        /// This method will be fired by the CCA Framework to signify
        /// that the Language of the Runtime has changed
        /// </summary>
        /// <param name="languageCode">The argument that indicates what the new language is</param>
        void FireLanguageChanged(String languageCode);

        /// <summary>
        /// This method will be fired by the CCA Framework to signify that the
        /// Runtime has Changed.
        /// </summary>
        /// <param name="eventData">The data associated witht he event</param>
        void FireRuntimeChanged(String eventData);

        /// <summary>
        /// This method will be fired by the CCA Framework to signify that the
        /// Runtime has Updated
        /// </summary>
        /// <param name="eventData">The data associated witht he event</param>
        void FireRuntimeUpdated(String eventData);
    }
}
