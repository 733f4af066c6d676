// Stand-in for the CCC runtime's COM-facing API (C4.ICOM) that the C4 bridge calls: the runtime's
// values, the castes' property values named by caste, adapter, aspect, feature and property, Apply,
// Cancel, Revert, Factory, Refresh, the caste list, and the value events subscribed per caste, adapter
// and aspect (value-changed for what Apply changed, value-updated on Refresh).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using C4;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Foundation.Private;
using PRIRETIA.ACE.CLI.Aspect.OverDrive3.Graphics.Shared;
using PRIRETIA.ACE.LOG.Foundation;

namespace PRIRETIA.ACE.CCC
{
    public partial class Runtime : ICOM
    {
        readonly Dictionary<string, string> Values_ = new Dictionary<string, string>();

        // The subscribers by the instance name of the caste, adapter or aspect they subscribed to.
        readonly Dictionary<string, NotifyCCAA> Changes_ = new Dictionary<string, NotifyCCAA>();
        readonly Dictionary<string, NotifyCCAA> Updates_ = new Dictionary<string, NotifyCCAA>();

        public string GetValue(string sValueID)
        {
            lock (Values_)
            {
                string value;
                Values_.TryGetValue(sValueID, out value);
                return value;
            }
        }

        public string SetValue(string sValueID, string sValue)
        {
            lock (Values_)
            {
                Values_[sValueID] = sValue;
                return sValue;
            }
        }

        public string[] GetConfig()
        {
            return new List<string>(Castes.Keys).ToArray();
        }

        public string GetCurrent(string castName, string featureName, string propertyName)
        {
            return Get("Current", Scope(castName, null, null), featureName, propertyName);
        }

        public string GetCurrent(string castName, string adapterName, string featureName, string propertyName)
        {
            return Get("Current", Scope(castName, adapterName, null), featureName, propertyName);
        }

        public string GetCurrent(string castName, string adapterName, string aspectName, string featureName, string propertyName)
        {
            return Get("Current", Scope(castName, adapterName, aspectName), featureName, propertyName);
        }

        public string GetRequested(string castName, string featureName, string propertyName)
        {
            return Get("Requested", Scope(castName, null, null), featureName, propertyName);
        }

        public string GetRequested(string castName, string adapterName, string featureName, string propertyName)
        {
            return Get("Requested", Scope(castName, adapterName, null), featureName, propertyName);
        }

        public string GetRequested(string castName, string adapterName, string aspectName, string featureName, string propertyName)
        {
            return Get("Requested", Scope(castName, adapterName, aspectName), featureName, propertyName);
        }

        public string GetDefault(string castName, string featureName, string propertyName)
        {
            return Get("Default", Scope(castName, null, null), featureName, propertyName);
        }

        public string GetDefault(string castName, string adapterName, string featureName, string propertyName)
        {
            return Get("Default", Scope(castName, adapterName, null), featureName, propertyName);
        }

        public string GetDefault(string castName, string adapterName, string aspectName, string featureName, string propertyName)
        {
            return Get("Default", Scope(castName, adapterName, aspectName), featureName, propertyName);
        }

        public void SetRequested(string castName, string featureName, string propertyName, string sValue)
        {
            SetRequested(Scope(castName, null, null), featureName, propertyName, sValue);
        }

        public void SetRequested(string castName, string adapterName, string featureName, string propertyName, string sValue)
        {
            SetRequested(Scope(castName, adapterName, null), featureName, propertyName, sValue);
        }

        public void SetRequested(string castName, string adapterName, string aspectName, string featureName, string propertyName, string sValue)
        {
            SetRequested(Scope(castName, adapterName, aspectName), featureName, propertyName, sValue);
        }

        public void Apply()
        {
            Apply(C4ApplyType.NotRestorable);
        }

        /// <summary>Applies, then raises value-changed for the aspects whose values changed, their adapters and castes.</summary>
        public void Apply(C4ApplyType applyType)
        {
            Dictionary<Aspect, string> before = new Dictionary<Aspect, string>();
            foreach (Aspect aspect in Aspects())
            {
                before[aspect] = Xml(aspect);
            }
            Apply((ApplyType)applyType);
            Raise(Changes_, aspect => Xml(aspect) != before[aspect]);
        }

        /// <summary>Undoes the requested values not applied yet.</summary>
        public void Cancel()
        {
            Request("Current");
        }

        /// <summary>Takes the applied values again as the requested ones.</summary>
        public void Revert()
        {
            Request("Current");
        }

        /// <summary>Requests the defaults and applies them.</summary>
        public void Factory()
        {
            Request("Default");
            Apply();
        }

        /// <summary>The values are read from the device at each snapshot: tells every subscriber they are updated.</summary>
        public void Refresh()
        {
            Raise(Updates_, aspect => true);
        }

        public void SubscribeToValueChangesEvent(string castName, NotifyCCAA eventHandler)
        {
            Subscribe(Changes_, castName, null, null, eventHandler, true);
        }

        public void UnSubscribeFromValueChangesEvent(string castName, NotifyCCAA eventHandler)
        {
            Subscribe(Changes_, castName, null, null, eventHandler, false);
        }

        public void SubscribeToValueUpdatedEvent(string castName, NotifyCCAA eventHandler)
        {
            Subscribe(Updates_, castName, null, null, eventHandler, true);
        }

        public void UnSubscribeFromValueUpdatedEvent(string castName, NotifyCCAA eventHandler)
        {
            Subscribe(Updates_, castName, null, null, eventHandler, false);
        }

        public void SubscribeToValueChangesEvent(string castName, string adapterName, NotifyCCAA eventHandler)
        {
            Subscribe(Changes_, castName, adapterName, null, eventHandler, true);
        }

        public void UnSubscribeFromValueChangesEvent(string castName, string adapterName, NotifyCCAA eventHandler)
        {
            Subscribe(Changes_, castName, adapterName, null, eventHandler, false);
        }

        public void SubscribeToValueUpdatedEvent(string castName, string adapterName, NotifyCCAA eventHandler)
        {
            Subscribe(Updates_, castName, adapterName, null, eventHandler, true);
        }

        public void UnSubscribeFromValueUpdatedEvent(string castName, string adapterName, NotifyCCAA eventHandler)
        {
            Subscribe(Updates_, castName, adapterName, null, eventHandler, false);
        }

        public void SubscribeToValueChangesEvent(string castName, string adapterName, string aspectName, NotifyCCAA eventHandler)
        {
            Subscribe(Changes_, castName, adapterName, aspectName, eventHandler, true);
        }

        public void UnSubscribeFromValueChangesEvent(string castName, string adapterName, string aspectName, NotifyCCAA eventHandler)
        {
            Subscribe(Changes_, castName, adapterName, aspectName, eventHandler, false);
        }

        public void SubscribeToValueUpdatedEvent(string castName, string adapterName, string aspectName, NotifyCCAA eventHandler)
        {
            Subscribe(Updates_, castName, adapterName, aspectName, eventHandler, true);
        }

        public void UnSubscribeFromValueUpdatedEvent(string castName, string adapterName, string aspectName, NotifyCCAA eventHandler)
        {
            Subscribe(Updates_, castName, adapterName, aspectName, eventHandler, false);
        }

        /// <summary>Every caste with the snapshots of all its adapters and their aspects.</summary>
        public XCastesBase CasteList
        {
            get
            {
                List<SCaste> castes = new List<SCaste>();
                foreach (Caste caste in Castes.Values)
                {
                    SCaste sCaste = caste.GetSCaste();
                    sCaste.SAdapters = caste.Adapters.ConvertAll(adapter =>
                    {
                        SAdapter sAdapter = adapter.GetSAdapter();
                        sAdapter.SAspects = adapter.Aspects.ConvertAll(aspect => aspect.GetSAspect()).ToArray();
                        return sAdapter;
                    }).ToArray();
                    castes.Add(sCaste);
                }
                return new XCastesBase(castes);
            }
        }

        /// <summary>The aspects of a caste, of one of its adapters, or the one aspect named.</summary>
        List<Aspect> Scope(string castName, string adapterName, string aspectName)
        {
            Caste caste;
            if (!Castes.TryGetValue(castName, out caste))
            {
                throw new COMException(castName, (int)C4Errors.HRESULT_NO_CAST);
            }
            if (adapterName != null && !caste.Adapters.Exists(adapter => adapter.Name == adapterName))
            {
                throw new COMException(adapterName, (int)C4Errors.HRESULT_NO_ADAPTER);
            }
            List<Aspect> aspects = new List<Aspect>();
            foreach (Adapter adapter in caste.Adapters.FindAll(adapter => adapterName == null || adapter.Name == adapterName))
            {
                aspects.AddRange(adapter.Aspects.FindAll(aspect => aspectName == null || aspect.Name == aspectName));
            }
            if (aspects.Count == 0)
            {
                throw new COMException(aspectName, (int)C4Errors.HRESULT_NO_ASPECT);
            }
            return aspects;
        }

        /// <summary>The snapshots in scope that have the feature, each with the feature's property of that name.</summary>
        static List<KeyValuePair<SAspect, object>> Properties(List<Aspect> scope, string featureName, string propertyName)
        {
            List<KeyValuePair<SAspect, object>> properties = new List<KeyValuePair<SAspect, object>>();
            foreach (Aspect aspect in scope)
            {
                SAspect snapshot = aspect.GetSAspect();
                FieldInfo feature = snapshot.GetType().GetField(featureName);
                if (feature == null)
                {
                    continue;
                }
                object featureValue = feature.GetValue(snapshot);
                FieldInfo property = feature.FieldType.GetField(propertyName);
                if (property == null)
                {
                    throw new COMException(propertyName, (int)C4Errors.HRESULT_NO_PROPERTY);
                }
                properties.Add(new KeyValuePair<SAspect, object>(snapshot, property.GetValue(featureValue)));
            }
            if (properties.Count == 0)
            {
                throw new COMException(featureName, (int)C4Errors.HRESULT_NO_FEATURE);
            }
            return properties;
        }

        /// <summary>The Current, Requested or Default value of the first aspect in scope with the feature.</summary>
        static string Get(string value, List<Aspect> scope, string featureName, string propertyName)
        {
            object property = Properties(scope, featureName, propertyName)[0].Value;
            return CCAAXmlBuilder.FormatValue(property.GetType().GetField(value).GetValue(property));
        }

        /// <summary>Requests the value of every aspect in scope with the feature.</summary>
        static void SetRequested(List<Aspect> scope, string featureName, string propertyName, string sValue)
        {
            foreach (KeyValuePair<SAspect, object> property in Properties(scope, featureName, propertyName))
            {
                FieldInfo requested = property.Value.GetType().GetField("Requested");
                try
                {
                    requested.SetValue(property.Value, Convert.ChangeType(sValue, requested.FieldType, CultureInfo.InvariantCulture));
                }
                catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
                {
                    throw new COMException(sValue, (int)C4Errors.HRESULT_INVALID_ARGS);
                }
                Put(property.Key);
            }
        }

        /// <summary>Sets every property's requested value to its Current or Default one.</summary>
        void Request(string value)
        {
            foreach (Aspect aspect in Aspects())
            {
                SAspect snapshot = aspect.GetSAspect();
                foreach (FieldInfo feature in CCAAXmlBuilder.Features(snapshot))
                {
                    foreach (FieldInfo property in feature.FieldType.GetFields())
                    {
                        object propertyValue = property.GetValue(feature.GetValue(snapshot));
                        FieldInfo requested = property.FieldType.GetField("Requested");
                        requested.SetValue(propertyValue, property.FieldType.GetField(value).GetValue(propertyValue));
                    }
                }
                Put(snapshot);
            }
        }

        static void Put(SAspect snapshot)
        {
            IAspect_OverDrive3 overDrive3 = snapshot.IAspect as IAspect_OverDrive3;
            if (overDrive3 != null)
            {
                overDrive3.Unlock(DateTime.Now);
            }
            snapshot.IAspect.Put(snapshot);
        }

        static string Xml(Aspect aspect)
        {
            return new CCAAXmlBuilder(ProfileControllingOptions.AspectsFromAll, CCAAXmlBuilder.IncludedValues.All).BuildAspectXmlString(aspect.GetSAspect());
        }

        /// <summary>Raises the event of these subscriptions for each aspect picked, its adapter and caste, each once.</summary>
        void Raise(Dictionary<string, NotifyCCAA> subscriptions, Func<Aspect, bool> picks)
        {
            foreach (Caste caste in Castes.Values)
            {
                bool castePicked = false;
                foreach (Adapter adapter in caste.Adapters)
                {
                    bool adapterPicked = false;
                    foreach (Aspect aspect in adapter.Aspects)
                    {
                        if (picks(aspect))
                        {
                            adapterPicked = true;
                            Notify(subscriptions, aspect.InstanceName, aspect.GetSAspect());
                        }
                    }
                    if (adapterPicked)
                    {
                        castePicked = true;
                        Notify(subscriptions, adapter.InstanceName, adapter.GetSAdapter());
                    }
                }
                if (castePicked)
                {
                    Notify(subscriptions, caste.Name, caste.GetSCaste());
                }
            }
        }

        static void Notify(Dictionary<string, NotifyCCAA> subscriptions, string instanceName, SCCAA sccaa)
        {
            NotifyCCAA handlers = null;
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(instanceName, out handlers))
                {
                    return;
                }
            }
            foreach (NotifyCCAA handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(sccaa);
                }
                catch (Exception exception)
                {
                    LogMessages.Exception(exception);
                }
            }
        }

        void Subscribe(Dictionary<string, NotifyCCAA> subscriptions, string castName, string adapterName, string aspectName,
                       NotifyCCAA eventHandler, bool subscribe)
        {
            string instanceName = castName;
            foreach (string name in new[] { adapterName, aspectName })
            {
                instanceName += name == null ? "" : "." + name;
            }
            Scope(castName, adapterName, aspectName);
            lock (subscriptions)
            {
                NotifyCCAA handlers;
                subscriptions.TryGetValue(instanceName, out handlers);
                handlers = subscribe ? handlers + eventHandler : handlers - eventHandler;
                if (handlers == null)
                {
                    subscriptions.Remove(instanceName);
                }
                else
                {
                    subscriptions[instanceName] = handlers;
                }
            }
        }
    }
}
