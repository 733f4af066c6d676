using System;

namespace C4
{
    /// <summary>
    /// This class will used to wrap around a delegate and provide a Marshal by Ref object that will
    /// invoke the delegate if it is invoked the client process.
    /// Note: This class is to be accessed remotely.
    /// </summary>
    public sealed class RemoteDelegateAdapter : System.MarshalByRefObject
    {
        /// <summary>
        /// Event to raise
        /// </summary>
        private event RuntimeEventDelegate HandleEvent_;


        /// <summary>
        /// Sole constructor for RemoteDelegateAdapter class. Accepts a RuntimeEventDelegate that has to be called
        /// when the event is fired.
        /// </summary>
        /// <param name="handler">Delegate to be called when event is fired</param>
        public RemoteDelegateAdapter(RuntimeEventDelegate handler)
        {
            HandleEvent_ = handler;
        }

        /// <summary>
        /// This is the method delegated to which wires to the RuntimeEventDelegate provided at constructor time.
        /// </summary>
        /// <param name="eventData">Data to be sent to client process</param>
        public void InvokeDelegate(string eventData)
        {
            HandleEvent_(eventData);
        }

        /// <summary>
        /// Overriding for InitializeLifeTimeService to return null to 
        /// make the object live forever
        /// </summary>
        /// <returns>null</returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }


        /// <summary>
        /// Creates and returns a delegate bounded to a method which belongs to this class
        /// </summary>
        /// <returns>Delegate of type RuntimeEventDelegate</returns>
        public RuntimeEventDelegate Handler
        {
            get
            {
                return new RuntimeEventDelegate(InvokeDelegate);
            }
        }
       
    }
}
