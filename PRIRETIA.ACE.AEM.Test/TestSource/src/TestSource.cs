/*
 * Simulates an event source for tests: each instance takes a numbered name, reads its event-count
 * bounds from the registry, and on GetEvents invents a random list of named event descriptors.
 * Callers then schedule firing with FireEvents, which keeps one threading timer per event name.
 * Each tick runs FireEvent, which raises a TestEvent through the handler set on OnEventFired and
 * counts down the EventToFire it was given. A lock on the instance guards the timer dictionary
 * between scheduling and the timer callbacks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using PRIRETIA.ACE.AEM.Server.Shared;
using PRIRETIA.ACE.NEWAEM.Foundation;
using PRIRETIA.ACE.LOG.Foundation;

namespace PRIRETIA.ACE.AEM.Test
{
    public class TestSource : MBRO, ISource
    {
        // Registry constants
        static readonly string REG_SOURCES_KEY = @"Software\PRIRETIA\ACE\Backup\Settings\Runtime\AEM\Sources";
        static readonly string REG_MIN_EVENTS_PER_SOURCE = "MinEvents";
        static readonly string REG_MAX_EVENTS_PER_SOURCE = "MaxEvents";

        #region Private Members

        EventHandler<BaseAEMEvent> OnEventFired_;
        StateChanged OnStateChanged_;

        List<TestSourceEventDescriptor> SupportedEvents_;

        static Random RandomGenerator_ = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        /// Holds one timer per event name; scheduling a name again disposes and replaces the
        /// earlier timer.
        /// </summary>
        Dictionary<string, Timer> EventTimers_ = new Dictionary<string,Timer>();

        /// <summary>
        /// These initial values are replaced by the registry values in the constructor.
        /// </summary>
        readonly int MaxEvents_ = 15;
        readonly int MinEvents_ = 25;

        /// <summary>
        /// Shared by all instances; each constructor takes the current value for its name and then
        /// increments it, so sources become TestSource0, TestSource1 and so on.
        /// </summary>
        static int SourceCount_ = 0;
        SourceDescriptor SourceDescriptor_;
        SourceDescriptor.SourceStateChanger StateChanger_;

        #endregion

        #region ISource Members

        public TestSource()
        {
            SourceDescriptor_ = new SourceDescriptor("TestSource" + SourceCount_++, out StateChanger_);

            // Each source reads its own subkey under HKEY_LOCAL_MACHINE named after itself, and a
            // missing subkey aborts construction.
            RegistryKey testPublisherkey = Registry.LocalMachine.OpenSubKey(REG_SOURCES_KEY + @"\" + this.SourceDescriptor_.Name);
            if (testPublisherkey == null)
                throw new AEMException("Failed to initialize test source " + this.SourceDescriptor_.Name + ". Registry is invalid.");

            using (testPublisherkey)
            {
                // The values are cast straight to int, so they must be stored as DWORD values; an
                // absent or differently typed value throws here.
                MinEvents_ = (int)testPublisherkey.GetValue(REG_MIN_EVENTS_PER_SOURCE);
                MaxEvents_ = (int)testPublisherkey.GetValue(REG_MAX_EVENTS_PER_SOURCE);
            }
        }

        public bool Enabled
        {
            set {}
        }

        public EventHandler<BaseAEMEvent> OnEventFired
        {
            set { this.OnEventFired_ = value; }
        }

        public StateChanged OnStateChanged
        {
            set { this.OnStateChanged_ = value; }
        }

        public bool StartFiringEvent(EventDescriptor eventDescriptor)
        {
            // SupportedEvents_ exists only after GetEvents has run, so that call must come first;
            // a duplicate name returns false and leaves the list unchanged.
            TestSourceEventDescriptor testSourceEDescriptor = eventDescriptor as TestSourceEventDescriptor;

            // don't add same Id twice
            foreach (TestSourceEventDescriptor sed in this.SupportedEvents_)
                if (sed.Name.Equals(testSourceEDescriptor.Name))
                    return false;
            this.SupportedEvents_.Add(testSourceEDescriptor);
            return true;
        }

        public EventDescriptor CreateEvent(string eventDescription)
        {
            return new TestSourceEventDescriptor(this.Descriptor.Name,eventDescription);
        }

        public void StopFiringEvent(EventDescriptor eventDescriptor)
        {
            TestSourceEventDescriptor testEventDescriptor = eventDescriptor as TestSourceEventDescriptor;
            foreach (TestSourceEventDescriptor sed in this.SupportedEvents_)
                if (sed.Name.Equals(testEventDescriptor.Name))
                {
                    // Returning right after Remove keeps the foreach from moving on over the
                    // changed list, which would throw InvalidOperationException.
                    this.SupportedEvents_.Remove(sed);
                    return;
                }
        }

        public List<EventDescriptor> GetEvents()
        {
            // The list is built once; later calls return the same descriptors, plus or minus any
            // added or removed since.
            if (this.SupportedEvents_ == null)
            {
                // Random.Next excludes its upper bound, so MinEvents 5 and MaxEvents 10 give 5 to
                // 9 events; equal bounds give exactly that count, and MinEvents above MaxEvents
                // throws.
                int numberOfEvents = RandomGenerator_.Next(MinEvents_, MaxEvents_);
                this.SupportedEvents_ = new List<TestSourceEventDescriptor>(numberOfEvents);
                for (int i = 0; i < numberOfEvents; ++i)
                    this.SupportedEvents_.Add(new TestSourceEventDescriptor(this.Descriptor.Name,"TestSourceEvent" + i));
            }

            List<EventDescriptor> result = new List<EventDescriptor>(this.SupportedEvents_.Count);
            foreach (EventDescriptor eventDescriptor in this.SupportedEvents_)
                result.Add(eventDescriptor);
            return result;
        }

        public void Start()
        {
            // publish ourselves at boot
            Communications.PublishObject(this, Descriptor.Name);
        }

        public void Stop()
        {
            // Disposed timers stay in EventTimers_; a later FireEvents for the same name disposes
            // the old entry again before replacing it.
            foreach (Timer timer in EventTimers_.Values)
                timer.Dispose();
        }
        #endregion

        #region Test Control Members

        public SourceDescriptor Descriptor
        {
            get { return this.SourceDescriptor_; }
        }

        public SourceDescriptor.SourceStateChanger SourceStateChanger
        {
            get { return this.StateChanger_; }
        }

        public void FireEvents(EventToFire[] eventsToFire)
        {
            // make sure all events to be fired are supported
            bool eventFound;
            // Every name is checked before any timer is touched, so one unknown name throws and
            // leaves all existing schedules as they were.
            foreach (EventToFire etf in eventsToFire)
            {
                eventFound = false;
                foreach (TestSourceEventDescriptor descriptor in this.SupportedEvents_)
                    if (descriptor.Name.Equals(etf.EventName))
                    {
                        eventFound = true;
                        break;
                    }
                if (eventFound == false)
                    throw new AEMException("Event " + etf.EventName + " is not supported");
            }
            // create event timers
            Timer timer;
            foreach (EventToFire etf in eventsToFire)
            {
                lock (this)
                {
                    if (this.EventTimers_.TryGetValue(etf.EventName, out timer))
                        timer.Dispose();
                    // Due time and period are both the wait, so the first event fires one interval
                    // after scheduling; the caller's EventToFire object itself is the timer state
                    // and gets counted down.
                    timer = new Timer(FireEvent,etf,etf.WaitBetweenEventsMs,etf.WaitBetweenEventsMs);
                    this.EventTimers_[etf.EventName] = timer;
                }
            }
        }

        public void FireEvents(int waitBetweenEventsMs)
        {
            EventToFire eventToFire;
            Timer timer;
            foreach (TestSourceEventDescriptor descriptor in this.SupportedEvents_)
            {
                // A count of int.MaxValue makes the event repeat until stopped in practice: at 100
                // ms apart it would take about 6.8 years to run out.
                eventToFire = new EventToFire(descriptor.Name, int.MaxValue, waitBetweenEventsMs);
                lock (this)
                {
                    if (this.EventTimers_.TryGetValue(eventToFire.EventName, out timer))
                        timer.Dispose();
                    timer = new Timer(FireEvent, eventToFire, eventToFire.WaitBetweenEventsMs, eventToFire.WaitBetweenEventsMs);
                    this.EventTimers_[eventToFire.EventName] = timer;
                }
            }
        }

        public void StopFiringEvents()
        {
            foreach (Timer timer in this.EventTimers_.Values)
                timer.Dispose();
        }

        void FireEvent(object state)
        {
            // Timer callbacks run on thread-pool threads, and this lock serializes ticks from all
            // of this source's timers with the timer swaps in FireEvents.
            lock (this)
            {
                EventToFire eventToFire = state as EventToFire;
                // Ticks that arrive once the count is zero, such as ones already queued when the
                // timer was disposed, raise nothing.
                if (eventToFire.NumberToFire > 0)
                {
                    this.OnEventFired_(this, new TestEvent(this.SourceDescriptor_.Name, eventToFire.EventName));
                    --eventToFire.NumberToFire;
                    // With NumberToFire 3, the third tick raises the last event, drops the count
                    // to 0 and disposes the timer stored under this event name.
                    if (eventToFire.NumberToFire == 0)
                    {
                        Timer timer = this.EventTimers_[eventToFire.EventName];
                        timer.Dispose();
                    }
                }
            }
        }
        #endregion
    }

    [Serializable]
    public class TestSourceEventDescriptor : EventDescriptor
    {
        string Id_;

        /// <summary>
        /// The base receives the source name, while the event name is kept in Id_ and returned by
        /// the GetName override.
        /// </summary>
        public TestSourceEventDescriptor(string sourceName, string eventName) : base(sourceName)
        {
            this.Id_ = eventName;
        }

        protected override string GetName()
        {
            return this.Id_;
        }
    }

    [Serializable]
    public class TestEvent : BaseAEMEvent
    {
        private string SourceName_;
        private long Created_;

        public string SourceName
        {
            get { return SourceName_; }
        }

        public long Created
        {
            get { return Created_; }
        }

        public TestEvent(string sourceName, string eventName)
            : base(eventName)
        {
            this.SourceName_ = sourceName;
            // Local wall-clock time in 100-nanosecond ticks.
            this.Created_ = DateTime.Now.Ticks;
        }

        public override string ToString()
        {
            // For example TestSource0:TestSourceEvent3.
            return SourceName_ + @":" + Name;
        }
    }

    [Serializable]
    public class EventToFire
    {
        public string EventName;
        public int NumberToFire;
        public int WaitBetweenEventsMs;
        public EventToFire(string eventName,int numberToFire,int waitBetweenEventsMs)
        {
            this.EventName = eventName;
            this.NumberToFire = numberToFire;
            this.WaitBetweenEventsMs = waitBetweenEventsMs;
        }
    }
}
