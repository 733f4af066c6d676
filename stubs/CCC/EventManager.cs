// Stand-in for the CCC runtime's event manager, published as "AEM": loads the event sources named in
// the registry, keeps the sinks, their actions and the bindings, and delivers each event a source fires
// to every action bound to it at that moment. One lock covers delivery and the tables, so once Unbind
// returns no delivery for that binding is under way.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using PRIRETIA.ACE.AEM.Server.Shared;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.NEWAEM.Foundation;

namespace PRIRETIA.ACE.CCC
{
    public class EventManager : MBRO, IEventManager
    {
        static readonly string REG_SOURCES_KEY = @"Software\PRIRETIA\ACE\Backup\Settings\Runtime\AEM\Sources";

        readonly object Lock_ = new object();
        readonly Dictionary<string, SourceDescriptor> SourceDescriptors_ = new Dictionary<string, SourceDescriptor>();
        readonly Dictionary<string, List<EventDescriptor>> SourceEvents_ = new Dictionary<string, List<EventDescriptor>>();
        readonly Dictionary<string, SinkDescriptor> Sinks_ = new Dictionary<string, SinkDescriptor>();
        readonly Dictionary<string, Dictionary<string, ActionDescriptor>> SinkActions_ = new Dictionary<string, Dictionary<string, ActionDescriptor>>();
        readonly Dictionary<string, RemoteActionAdapter> ActionAdapters_ = new Dictionary<string, RemoteActionAdapter>();
        readonly HashSet<BindingDescriptor> Bindings_ = new HashSet<BindingDescriptor>();

        /// <summary>Creates one source per subkey of the sources key (TestSource0, TestSource1, ...) and starts it.</summary>
        public void LoadSources()
        {
            string[] names;
            using (RegistryKey sourcesKey = Registry.LocalMachine.OpenSubKey(REG_SOURCES_KEY))
            {
                names = sourcesKey == null ? new string[0] : sourcesKey.GetSubKeyNames();
            }
            foreach (string keyName in names.OrderBy(n => n.Length).ThenBy(n => n, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    string assembly, type;
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(REG_SOURCES_KEY + @"\" + keyName))
                    {
                        assembly = (string)key.GetValue("Assembly");
                        type = (string)key.GetValue("Type");
                    }
                    ISource source = (ISource)Activator.CreateInstance(Assembly.Load(assembly).GetType(type, true));
                    AddSource(source, keyName);
                }
                catch (Exception exception)
                {
                    LogMessages.Exception(exception is TargetInvocationException ? exception.InnerException : exception);
                }
            }
        }

        void AddSource(ISource source, string keyName)
        {
            string name = keyName;
            source.OnEventFired = (sender, firedEvent) => Deliver(name, sender, firedEvent);
            source.OnStateChanged = OnStateChanged;
            source.Enabled = true;
            List<EventDescriptor> events = source.GetEvents();
            // the registry may hand back key names in another case: the source's own events name it
            if (events.Count > 0)
            {
                name = events[0].SourceName;
            }
            lock (Lock_)
            {
                SourceDescriptors_[name] = new SourceDescriptor(name, out _);
                SourceEvents_[name] = events;
            }
            source.Start();
            Console.WriteLine("AEM: source " + name + " loaded");
        }

        void OnStateChanged(object sender, EventArgs eventArgs)
        {
            // the stand-in keeps no source state
        }

        void Deliver(string sourceName, object sender, BaseAEMEvent firedEvent)
        {
            lock (Lock_)
            {
                foreach (BindingDescriptor binding in Bindings_)
                {
                    if (binding.Enabled && binding.SourceName == sourceName && binding.EventName == firedEvent.Name)
                    {
                        EventsCollection events = new EventsCollection();
                        events.Events.Add(new EventsCollectionItem(firedEvent));
                        try
                        {
                            ActionAdapters_[ActionKey(binding.SinkName, binding.ActionName)].Execute(sender, events);
                        }
                        catch (Exception exception)
                        {
                            LogMessages.Exception(exception);
                        }
                    }
                }
            }
        }

        static string ActionKey(string sinkName, string actionName)
        {
            return sinkName + "\n" + actionName;
        }

        public SourceDescriptor[] GetSources()
        {
            lock (Lock_)
            {
                return SourceDescriptors_.Values.ToArray();
            }
        }

        public EventDescriptor[] GetSourceEvents(string sourceName)
        {
            lock (Lock_)
            {
                if (!SourceEvents_.ContainsKey(sourceName))
                {
                    throw new AEMException("Unknown source " + sourceName);
                }
                return SourceEvents_[sourceName].ToArray();
            }
        }

        public void RegisterSink(SinkDescriptor sinkDescriptor)
        {
            lock (Lock_)
            {
                Sinks_[sinkDescriptor.Name] = sinkDescriptor;
                if (!SinkActions_.ContainsKey(sinkDescriptor.Name))
                {
                    SinkActions_[sinkDescriptor.Name] = new Dictionary<string, ActionDescriptor>();
                }
            }
        }

        public void AddAction(ActionDescriptor actionDescriptor, VisibilityLevel visibility, RemoteActionAdapter action)
        {
            lock (Lock_)
            {
                if (!SinkActions_.ContainsKey(actionDescriptor.SinkName))
                {
                    throw new AEMException("Unknown sink " + actionDescriptor.SinkName);
                }
                SinkActions_[actionDescriptor.SinkName][actionDescriptor.Name] = actionDescriptor;
                ActionAdapters_[ActionKey(actionDescriptor.SinkName, actionDescriptor.Name)] = action;
            }
        }

        public SinkDescriptor[] GetSinks()
        {
            lock (Lock_)
            {
                return Sinks_.Values.ToArray();
            }
        }

        public ActionDescriptor[] GetSinkActions(SinkDescriptor sinkDescriptor)
        {
            lock (Lock_)
            {
                if (!SinkActions_.ContainsKey(sinkDescriptor.Name))
                {
                    throw new AEMException("Unknown sink " + sinkDescriptor.Name);
                }
                return SinkActions_[sinkDescriptor.Name].Values.ToArray();
            }
        }

        public void Bind(BindingDescriptor bindingDescriptor)
        {
            lock (Lock_)
            {
                if (!ActionAdapters_.ContainsKey(ActionKey(bindingDescriptor.SinkName, bindingDescriptor.ActionName)))
                {
                    throw new AEMException("Unknown action " + bindingDescriptor.SinkName + ":" + bindingDescriptor.ActionName);
                }
                Bindings_.Add(bindingDescriptor);
            }
        }

        public void Unbind(BindingDescriptor bindingDescriptor)
        {
            lock (Lock_)
            {
                Bindings_.Remove(bindingDescriptor);
            }
        }

        public BindingDescriptor[] GetBoundActions(EventDescriptor eventDescriptor)
        {
            lock (Lock_)
            {
                return Bindings_.Where(b => b.SourceName == eventDescriptor.SourceName && b.EventName == eventDescriptor.Name).ToArray();
            }
        }

        public BindingDescriptor[] GetBoundEvents(ActionDescriptor actionDescriptor)
        {
            lock (Lock_)
            {
                return Bindings_.Where(b => b.SinkName == actionDescriptor.SinkName && b.ActionName == actionDescriptor.Name).ToArray();
            }
        }
    }
}
