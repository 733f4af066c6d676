// Stand-in for the ACE event manager foundation (PRIRETIA.ACE.NEWAEM.Foundation), written from its
// callers: the descriptors of sources, events, sinks, actions and bindings, the events collection an
// action receives, the adapter through which the event manager calls an action, IEventManager and
// AEMException. What crosses processes is serializable; the action adapter is remotable.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PRIRETIA.ACE.LOG.Foundation;

namespace PRIRETIA.ACE.NEWAEM.Foundation
{
    [Serializable]
    public class AEMException : Exception
    {
        public AEMException(string message) : base(message)
        {
        }

        protected AEMException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    public enum VisibilityLevel
    {
        AC_BROW
    }

    [Serializable]
    public class SourceDescriptor
    {
        /// <summary>Handed out only to the creator of the descriptor.</summary>
        [Serializable]
        public sealed class SourceStateChanger
        {
        }

        private readonly string Name_;
        public string Name { get { return Name_; } }

        public SourceDescriptor(string name, out SourceStateChanger stateChanger)
        {
            Name_ = name;
            stateChanger = new SourceStateChanger();
        }
    }

    [Serializable]
    public abstract class EventDescriptor
    {
        private readonly string SourceName_;
        public string SourceName { get { return SourceName_; } }

        public string Name { get { return GetName(); } }

        protected EventDescriptor(string sourceName)
        {
            SourceName_ = sourceName;
        }

        protected abstract string GetName();
    }

    [Serializable]
    public class SinkDescriptor
    {
        private readonly string Name_;
        public string Name { get { return Name_; } }

        public SinkDescriptor(string name)
        {
            Name_ = name;
        }
    }

    [Serializable]
    public class ActionDescriptor
    {
        private readonly string SinkName_;
        public string SinkName { get { return SinkName_; } }

        private readonly string Name_;
        public string Name { get { return Name_; } }

        public ActionDescriptor(string sinkName, string name)
        {
            SinkName_ = sinkName;
            Name_ = name;
        }
    }

    /// <summary>An action bound to an event; equal when sink, action, source and event are equal.</summary>
    [Serializable]
    public class BindingDescriptor
    {
        private readonly string SinkName_;
        public string SinkName { get { return SinkName_; } }

        private readonly string ActionName_;
        public string ActionName { get { return ActionName_; } }

        private readonly string SourceName_;
        public string SourceName { get { return SourceName_; } }

        private readonly string EventName_;
        public string EventName { get { return EventName_; } }

        private readonly bool Enabled_;
        public bool Enabled { get { return Enabled_; } }

        public BindingDescriptor(string sinkName, string actionName, string sourceName, string eventName, bool enabled)
        {
            SinkName_ = sinkName;
            ActionName_ = actionName;
            SourceName_ = sourceName;
            EventName_ = eventName;
            Enabled_ = enabled;
        }

        public BindingDescriptor(ActionDescriptor action, EventDescriptor theEvent, bool enabled)
            : this(action.SinkName, action.Name, theEvent.SourceName, theEvent.Name, enabled)
        {
        }

        public override bool Equals(object obj)
        {
            BindingDescriptor other = obj as BindingDescriptor;
            return other != null && SinkName_ == other.SinkName_ && ActionName_ == other.ActionName_ &&
                   SourceName_ == other.SourceName_ && EventName_ == other.EventName_;
        }

        public override int GetHashCode()
        {
            return (SinkName_ + "\n" + ActionName_ + "\n" + SourceName_ + "\n" + EventName_).GetHashCode();
        }
    }

    [Serializable]
    public class BaseAEMEvent : EventArgs
    {
        private readonly string Name_;
        public string Name { get { return Name_; } }

        public BaseAEMEvent(string name)
        {
            Name_ = name;
        }
    }

    [Serializable]
    public class EventsCollectionItem
    {
        private readonly BaseAEMEvent EventArgs_;
        public BaseAEMEvent EventArgs { get { return EventArgs_; } }

        public EventsCollectionItem(BaseAEMEvent eventArgs)
        {
            EventArgs_ = eventArgs;
        }
    }

    /// <summary>What an action receives: the events that made it run.</summary>
    [Serializable]
    public class EventsCollection : EventArgs
    {
        private readonly List<EventsCollectionItem> Events_ = new List<EventsCollectionItem>();
        public List<EventsCollectionItem> Events { get { return Events_; } }
    }

    /// <summary>Handed in by a sink with each action; the event manager runs the action through it.</summary>
    public class RemoteActionAdapter : MBRO
    {
        private readonly EventHandler Action_;

        public RemoteActionAdapter(EventHandler action)
        {
            Action_ = action;
        }

        public void Execute(object sender, EventArgs eventArgs)
        {
            Action_(sender, eventArgs);
        }
    }

    public interface IEventManager
    {
        SourceDescriptor[] GetSources();
        EventDescriptor[] GetSourceEvents(string sourceName);
        void RegisterSink(SinkDescriptor sinkDescriptor);
        void AddAction(ActionDescriptor actionDescriptor, VisibilityLevel visibility, RemoteActionAdapter action);
        SinkDescriptor[] GetSinks();
        ActionDescriptor[] GetSinkActions(SinkDescriptor sinkDescriptor);
        void Bind(BindingDescriptor bindingDescriptor);
        void Unbind(BindingDescriptor bindingDescriptor);
        BindingDescriptor[] GetBoundActions(EventDescriptor eventDescriptor);
        BindingDescriptor[] GetBoundEvents(ActionDescriptor actionDescriptor);
    }
}
