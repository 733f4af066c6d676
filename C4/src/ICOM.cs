using System;
using PRIRETIA.ACE.CLI.Foundation;

namespace C4
{
    /// <summary>
    /// COM version of the CCA API calls to be used.
    /// </summary>
    public interface ICOM
    {
        // Runtime Operations

        /// <summary>
        /// Method to obtain the value for a specific constant or global</summary>
        /// <param name="sValueID">ID of the constant</param>
        /// <returns>String representing the value of the constant or global</returns>
        string GetValue(string sValueID);

        /// <summary>
        /// method to set the value for a global constant</summary>
        /// <param name="sValueID">ID of the constant</param>
        /// <param name="sValue">value of the constant</param>
        /// <returns>String representing the status of the data (the new value)</returns>
        string SetValue(string sValueID, string sValue);

        /// <summary>
        /// Method to retrieve the currently configured list of casts.
        /// </summary>
        /// <returns>Array of CAST Names.</returns>
        string[] GetConfig();

        /// <summary>
		/// This method will return the current value of a property given a casteName, featureName,
		///	and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the current 
		///			value from</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the current 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the current value from.</param>
        /// <returns>String representing the current value of the property</returns>
        string GetCurrent(string castName, string featureName, string propertyName);

        /// <summary>
		/// This method will return the current value of a property given a casteName, AdapterName, 
		///		featureName, and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the current 
		///			value from</param>
		/// <param name="adapterName">String representing the name of the ADAPTER to get the current 
		///			value from</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the current 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the current value from.</param>
        /// <returns>String representing the current value of the property</returns>
        string GetCurrent(string castName, string adapterName, string featureName, string propertyName);

        /// <summary>
		/// This method will return the current value of a property given a casteName, AdapterName, 
		///		aspectName, featureName, and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the current 
		///			value from</param>
		/// <param name="adapterName">String representing the name of the ADAPTER to get the current 
		///			value from</param>
		/// <param name="aspectName">String representing the name of the ASPECT to get the current 
		///			value from.</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the current 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the current value from.</param>
        /// <returns>String representing the current value of the property</returns>
        string GetCurrent(string castName, string adapterName, string aspectName, string featureName,
                                        string propertyName);

        /// <summary>
		/// This method will return the requested value of a property given a casteName, featureName,
		///	and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the requested 
		///			value from</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the requested 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the requested value from.</param>
        /// <returns>String representing the requested value of the property</returns>
        string GetRequested(string castName, string featureName, string propertyName);

        /// <summary>
		/// This method will return the requested value of a property given a casteName, AdapterName, 
		///		featureName, and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the requested 
		///			value from</param>
		/// <param name="adapterName">String representing the name of the ADAPTER to get the requested 
		///			value from</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the requested 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the requested value from.</param>
        /// <returns>String representing the requested value of the property</returns>
        string GetRequested(string castName, string adapterName, string featureName, string propertyName);

        /// <summary>
		/// This method will return the requested value of a property given a casteName, AdapterName, 
		///		aspectName, featureName, and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the requested 
		///			value from</param>
		/// <param name="adapterName">String representing the name of the ADAPTER to get the requested 
		///			value from</param>
		/// <param name="aspectName">String representing the name of the ASPECT to get the requested 
		///			value from.</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the requested 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the requested value from.</param>
        /// <returns>String representing the requested value of the property</returns>
        string GetRequested(string castName, string adapterName, string aspectName,
                                        string featureName, string propertyName);

        /// <summary>
		/// This method will return the default value of a property given a casteName, featureName,
		///	and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the default 
		///			value from</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the default 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the default value from.</param>
        /// <returns>String representing the default value of the property</returns>
        string GetDefault(string castName, string featureName, string propertyName);

        /// <summary>
		/// This method will return the default value of a property given a casteName, AdapterName, 
		///		featureName, and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the default 
		///			value from</param>
		/// <param name="adapterName">String representing the name of the ADAPTER to get the default 
		///			value from</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the default 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the default value from.</param>
        /// <returns>String representing the default value of the property</returns>
        string GetDefault(string castName, string adapterName, string featureName, string propertyName);

        /// <summary>
		/// This method will return the default value of a property given a casteName, AdapterName, 
		///		aspectName, featureName, and propertyName.
		/// </summary>
		/// <param name="castName">String representing the name of the CAST to get the default 
		///			value from</param>
		/// <param name="adapterName">String representing the name of the ADAPTER to get the default 
		///			value from</param>
		/// <param name="aspectName">String representing the name of the ASPECT to get the default 
		///			value from.</param>
        /// <param name="featureName">String representing the name of the FEATURE to get the default 
		///			value from</param>
		/// <param name="propertyName">String representing the name of the FEATURE's PROPERTY to 
		///			get the default value from.</param>
        /// <returns>String representing the default value of the property</returns>
        string GetDefault(string castName, string adapterName, string aspectName, string featureName,
                                        string propertyName);

        /// <summary>
		/// This method will set the value of a property given a casteName, featureName, and propertyName
		/// </summary>
		/// <param name="castName">The name of the CAST from which to set the current value</param>
		/// <param name="featureName">The name of the FEATURE from which to set the current value</param>
		/// <param name="propertyName">The name of the FEATURE's PROPERTY from which to set the 
		///			current value</param>
		/// <param name="sValue">The string value that will be set to the property</param>
        void SetRequested(string castName, string featureName, string propertyName, string sValue);

        /// <summary>
		/// This method will set the value of a property given a casteName, AdapterName, featureName,
		/// and propertyName
		/// </summary>
		/// <param name="castName">The name of the CAST from which to set the current value</param>
		/// <param name="adapterName">The name of the ADAPTER from which to set the current value</param>
		/// <param name="featureName">The name of the FEATURE from which to set the current value</param>
		/// <param name="propertyName">The name of the FEATURE's PROPERTY from which to set the 
		///			current value</param>
		/// <param name="sValue">The string value that will be set to the property</param>
        void SetRequested(string castName, string adapterName, string featureName, string propertyName,
                                string sValue);

        /// <summary>
		/// This method will set the value of a property given a casteName, AdapterName, aspectName,
		/// featureName and propertyName
		/// </summary>
		/// <param name="castName">The name of the CAST from which to set the current value</param>
		/// <param name="adapterName">The name of the ADAPTER from which to set the current value</param>
		/// <param name="aspectName">The name of the ASPECT from which to set the current value</param>
		/// <param name="featureName">The name of the FEATURE from which to set the current value</param>
		/// <param name="propertyName">The name of the FEATURE's PROPERTY from which to set the 
		///			current value</param>
		/// <param name="sValue">The string value that will be set to the property</param>
        void SetRequested(string castName, string adapterName, string aspectName, string featureName,
                                    string propertyName, string sValue);

        /// <summary>
		/// This method simply calls Apply(C4ApplyType.NotRestorable); that is for a complete application.
		/// <br/>
		/// <br/>Calling Apply will tell CCA to read back the current state and see what might need
		/// to be done to achieve the requested states in the subsystems.</br>
		/// <br/>Note: As hardware configuration takes time, and we don't always have an immediate answer, 
		/// you should call GetCurrent to determine the current state, you will receive events after the 
		/// hardware configuration is completed.</br>
		/// </summary>
        void Apply();

        /// <summary>
		/// This method will Apply the requested (changed) properties to the mechanisms that will act
		/// upon them. It is only alled when there is a change in one of the requested property values.
		/// <br/><br/>Copying requested values to the mechanisms that will act upon them is called Applying</br>
		/// <br/><br/>There are 2 forms of the Apply.
		/// <br/><br/>The usual form, with no parameter or with the null C4ApplyType parameter is used for
		/// hardware configuration</br>
		/// <br/><br/>The second form allows applying the data to the hardware (that would normally 
		/// lose its configuration upon reboot) and to the application software (which would restore 
		/// hardware configuration after a reboot)</br>
		/// </summary>
		/// <param name="applyType">enumeration type value to indicate the apply type</param>
        void Apply(C4ApplyType applyType);

        /// <summary>
		/// This method will call Cancel on all the subsystems.
		/// <br/><br/>Calling Cancel will undo any unapplied property changes and revert to the previous
		/// Applied value in all subsystems. Any ExpertLevel changes will NOT be undone.</br>
		/// </summary>
        void Cancel();

        /// <summary>
		/// This method retrieves the Applied data for all the mechanisms and updates the 
		/// Current, Requested and Default data.
		///
		/// <br/><br/>Calling Revert will undo any unapplied property changes and revert to the previous
		/// Applied data in all subsystems.</br>
		/// </summary>
        void Revert();

        /// <summary>
		/// This method retrieves the Factory data for all the mechanisms and updates the 
		/// Current, Requested and Default data.
		/// </summary>
        void Factory();

        /// <summary>
		/// <br/>This method refreshes the current data in the runtime which is updated once, when the 
		/// object is first loaded. Calling it more often may trigger other devices to be interrogated</br>
		/// </summary>
        void Refresh();

        /// <summary>
		 /// <br/>Method to subscribe to event changes</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="eventHandler">delegate to be called</param>
        void SubscribeToValueChangesEvent(string castName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>This method clears an event subscription created using SubscribeToValueChangesEvent</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="eventHandler">delegate to be cleared</param>
        void UnSubscribeFromValueChangesEvent(string castName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>Method to subscribe to event updates</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="eventHandler">delegate to be called</param>
        void SubscribeToValueUpdatedEvent(string castName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>This method clears an event subscription created using SubscribeToValueUpdatedEvent</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="eventHandler">delegate to be cleared</param>
        void UnSubscribeFromValueUpdatedEvent(string castName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>Method to subscribe to event changes</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="eventHandler">delegate to be called</param>
        void SubscribeToValueChangesEvent(string castName, string adapterName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>This method clears an event subscription created using SubscribeToValueChangesEvent</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="eventHandler">delegate to be cleared</param>
        void UnSubscribeFromValueChangesEvent(string castName, string adapterName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>Method to subscribe to event updates</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="eventHandler">delegate to be called</param>
        void SubscribeToValueUpdatedEvent(string castName, string adapterName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>This method clears an event subscription created using SubscribeToValueUpdatedEvent</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="eventHandler">delegate to be cleared</param>
        void UnSubscribeFromValueUpdatedEvent(string castName, string adapterName, NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>Method to subscribe to event changes</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="aspectName">Name of aspect</param>
		///  <param name="eventHandler">delegate to be called</param>
        void SubscribeToValueChangesEvent(string castName, string adapterName, string aspectName,
                                            NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>This method clears an event subscription created using SubscribeToValueChangesEvent</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="aspectName">Name of aspect</param>
		///  <param name="eventHandler">delegate to be cleared</param>
        void UnSubscribeFromValueChangesEvent(string castName, string adapterName, string aspectName,
                                                    NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>Method to subscribe to event updates</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="aspectName">Name of aspect</param>
		///  <param name="eventHandler">delegate to be called</param>
        void SubscribeToValueUpdatedEvent(string castName, string adapterName, string aspectName,
                                            NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>This method clears an event subscription created using SubscribeToValueUpdatedEvent</br>
		/// </summary>
		///  <param name="castName">Name of cast</param>
		///  <param name="adapterName">Name of adapter</param>
		///  <param name="aspectName">Name of aspect</param>
		///  <param name="eventHandler">delegate to be cleared</param>		
        void UnSubscribeFromValueUpdatedEvent(string castName, string adapterName, string aspectName,
                                                    NotifyCCAA eventHandler);

        /// <summary>
		/// <br/>This method returns a XCastBase list, containing all casts, adapters and aspects
		/// <br/>The list should be walked in the order outlined in the CAST_SCHEMA document.</br>
		/// 
		/// </summary>
        XCastesBase CasteList { get; }        
    }
}
