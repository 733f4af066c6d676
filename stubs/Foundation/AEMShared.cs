// Stand-in for the ACE event manager's server contracts (PRIRETIA.ACE.AEM.Server.Shared), written from
// its callers: what an event source implements for the event manager that loads it.
using System;
using System.Collections.Generic;
using PRIRETIA.ACE.NEWAEM.Foundation;

namespace PRIRETIA.ACE.AEM.Server.Shared
{
    /// <summary>How a source tells the event manager that its state changed.</summary>
    public delegate void StateChanged(object sender, EventArgs eventArgs);

    /// <summary>An event source loaded by the event manager.</summary>
    public interface ISource
    {
        bool Enabled { set; }
        EventHandler<BaseAEMEvent> OnEventFired { set; }
        StateChanged OnStateChanged { set; }
        bool StartFiringEvent(EventDescriptor eventDescriptor);
        EventDescriptor CreateEvent(string eventDescription);
        void StopFiringEvent(EventDescriptor eventDescriptor);
        List<EventDescriptor> GetEvents();
        void Start();
        void Stop();
    }
}
