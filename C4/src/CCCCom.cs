/*
 * Exposes a runtime object to COM clients. Each value and configuration call first checks its
 * string arguments for null. A null argument throws a COMException whose message is the argument
 * name and whose HRESULT is the invalid-arguments code; otherwise the call goes to the ICOM
 * reference stored by SetCCCReference. Event delivery runs through nested connection-point
 * objects, which GetConnectionPoint caches by a dotted key and counts in two dictionaries guarded
 * by one lock they share. A point for a runtime event type adds its handlers to one of three
 * events here, which the Fire methods raise. A point for a value event type registers its own
 * callback with the runtime when its first handler arrives and removes it when the last one
 * leaves, and SetCCCReference must come before any call that reaches the runtime.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;

using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Foundation.Private;
using PRIRETIA.ACE.LOG.Foundation;

namespace C4
{
   /// <summary>
   /// ClassInterfaceType.None means COM clients reach this object only through the interfaces it
   /// implements, not through a generated class interface; deriving from MarshalByRefObject makes
   /// it pass by reference across remoting boundaries.
   /// </summary>
   [ClassInterface(ClassInterfaceType.None)]
   [Guid("CC7C96DF-1942-4d46-9FCD-810EF1C56C2D")]
   public class CCCCom : MarshalByRefObject, IC4User, ICCCComRuntime
   {
      /// <summary>
      /// Creates the lock object and the two empty connection-point dictionaries. The runtime
      /// reference stays null until SetCCCReference, so any delegating call made earlier throws
      /// NullReferenceException.
      /// </summary>
      public CCCCom() : base()
      {
         SynchObject_ = new Object();
         ConnectionPoints_ = new Dictionary<string, IC4ConnectionPoint>();
         RefCount_ = new Dictionary<IC4ConnectionPoint, int>();
      }

      /// <summary>
      /// Stores the runtime used by every delegating method, by GetFullData and by each connection
      /// point's subscriptions. A null argument goes to LogMessages.ReportErrorAndThrowException.
      /// Otherwise the method returns true once the reference is stored, and calling it again
      /// replaces that reference.
      /// </summary>
      public bool SetCCCReference(ICOM iRuntime)
      {
         if (iRuntime == null)
         {
            LogMessages.ReportErrorAndThrowException("iRuntime");
         }

         Runtime_ = iRuntime;

         return true;
      }

      public void ShutDown()
      {

      }

      /// <summary>
      /// Connected and IsConnected read the same flag. It starts false, and the class never assigns
      /// it anywhere but this setter, so it holds only what callers store here.
      /// </summary>
      public bool Connected
      {
         get { return Connected_; }
         set { Connected_ = value; }
      }

      /// <summary>
      /// Raises the language-changed event to every handler added through a LanguageChanged
      /// connection point, passing the language code as the only argument. The null check matters
      /// because InvokeEventDelegates calls GetInvocationList, which would throw on an event with
      /// no handlers.
      /// </summary>
      public void FireLanguageChanged(string languageCode)
      {
         if (LanguageChangedEvent_ != null)
         {
            object[] parameters = new object[1] { languageCode };
            InvokeEventDelegates(LanguageChangedEvent_, parameters);
         }
      }

      /// <summary>
      /// Same pattern as FireLanguageChanged, for handlers added through RuntimeChanged connection
      /// points; the event data string passes through unchanged.
      /// </summary>
      public void FireRuntimeChanged(string eventData)
      {
         if (RuntimeChangedEvent_ != null)
         {
            object[] parameters = new object[1] { eventData };
            InvokeEventDelegates(RuntimeChangedEvent_, parameters);
         }
      }

      /// <summary>
      /// Same pattern again, for handlers added through RuntimeUpdated connection points.
      /// </summary>
      public void FireRuntimeUpdated(string eventData)
      {
         if (RuntimeUpdatedEvent_ != null)
         {
            object[] parameters = new object[1] { eventData };
            InvokeEventDelegates(RuntimeUpdatedEvent_, parameters);
         }
      }

      public bool IsConnected()
      {
         return Connected_;
      }

      /// <summary>
      /// Rejects a null ID before delegating, so the runtime never receives null here; an empty
      /// string is passed on as is.
      /// </summary>
      public string GetValue(string sValueID)
      {
         if (sValueID == null)
         {
            throw new COMException("sValueID", NullArgument);
         }

         return Runtime_.GetValue(sValueID);
      }

      /// <summary>
      /// The arguments are checked in order, so when both are null the exception names sValueID.
      /// The string returned is whatever the runtime's SetValue returns.
      /// </summary>
      public string SetValue(string sValueID, string sValue)
      {
         if (sValueID == null)
         {
            throw new COMException("sValueID", NullArgument);
         }

         if (sValue == null)
         {
            throw new COMException("sValue", NullArgument);
         }

         return Runtime_.SetValue(sValueID, sValue);
      }

      /// <summary>
      /// No checks or locking: the array comes straight from the runtime.
      /// </summary>
      public string[] GetConfig()
      {
         return Runtime_.GetConfig();
      }

      /// <summary>
      /// The three GetCurrent overloads address a property at cast, adapter or aspect depth. Each
      /// checks its arguments left to right, reports the first null one by name, and then passes
      /// all of them unchanged to the runtime overload with the same shape.
      /// </summary>
      public string GetCurrent(string castName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetCurrent(castName, featureName, propertyName);
      }

      /// <summary>
      /// Adapter-depth form. castName is checked first, so a call with every argument null reports
      /// castName.
      /// </summary>
      public string GetCurrent(string castName, string adapterName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetCurrent(castName, adapterName, featureName, propertyName);
      }

      /// <summary>
      /// Aspect-depth form; aspectName is checked between adapterName and featureName, matching the
      /// parameter order.
      /// </summary>
      public string GetCurrent(string castName, string adapterName, string aspectName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (aspectName == null)
         {
            throw new COMException("aspectName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetCurrent(castName, adapterName, aspectName, featureName, propertyName);
      }

      /// <summary>
      /// GetRequested repeats GetCurrent's argument order and null checks but calls the runtime's
      /// GetRequested.
      /// </summary>
      public string GetRequested(string castName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetRequested(castName, featureName, propertyName);
      }

      public string GetRequested(string castName, string adapterName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetRequested(castName, adapterName, featureName, propertyName);
      }

      public string GetRequested(string castName, string adapterName, string aspectName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (aspectName == null)
         {
            throw new COMException("aspectName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetRequested(castName, adapterName, aspectName, featureName, propertyName);
      }

      /// <summary>
      /// GetDefault follows the same pattern and calls the runtime's GetDefault.
      /// </summary>
      public string GetDefault(string castName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetDefault(castName, featureName, propertyName);
      }

      public string GetDefault(string castName, string adapterName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetDefault(castName, adapterName, featureName, propertyName);
      }

      public string GetDefault(string castName, string adapterName, string aspectName, string featureName, string propertyName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (aspectName == null)
         {
            throw new COMException("aspectName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         return Runtime_.GetDefault(castName, adapterName, aspectName, featureName, propertyName);
      }

      /// <summary>
      /// The SetRequested overloads also check sValue, last of all, and hand it to the runtime's
      /// SetRequested. Nothing here calls Apply or Cancel afterwards; those are separate calls the
      /// client makes.
      /// </summary>
      public void SetRequested(string castName, string featureName, string propertyName, string sValue)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         if (sValue == null)
         {
            throw new COMException("sValue", NullArgument);
         }

         Runtime_.SetRequested(castName, featureName, propertyName, sValue);
      }

      public void SetRequested(string castName, string adapterName, string featureName, string propertyName, string sValue)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         if (sValue == null)
         {
            throw new COMException("sValue", NullArgument);
         }

         Runtime_.SetRequested(castName, adapterName, featureName, propertyName, sValue);
      }

      public void SetRequested(string castName, string adapterName, string aspectName, string featureName, string propertyName, string sValue)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (aspectName == null)
         {
            throw new COMException("aspectName", NullArgument);
         }

         if (featureName == null)
         {
            throw new COMException("featureName", NullArgument);
         }

         if (propertyName == null)
         {
            throw new COMException("propertyName", NullArgument);
         }

         if (sValue == null)
         {
            throw new COMException("sValue", NullArgument);
         }

         Runtime_.SetRequested(castName, adapterName, aspectName, featureName, propertyName, sValue);
      }

      /// <summary>
      /// Apply, Cancel, Revert, Factory and Refresh forward straight to the runtime with no checks
      /// or locking.
      /// </summary>
      public void Apply()
      {
         Runtime_.Apply();
      }

      /// <summary>
      /// The apply type is passed through without validation.
      /// </summary>
      public void Apply(C4ApplyType applyType)
      {
         Runtime_.Apply(applyType);
      }

      public void Cancel()
      {
         Runtime_.Cancel();
      }

      /// <summary>
      /// Builds one XML document that covers every caste in the runtime's list. The list is read by
      /// index, entries that are null or whose RefCaste is null are skipped, and each remaining
      /// SCaste is serialized and appended. BuildXmlDocument then wraps the joined fragments; with
      /// no usable castes the result is the declaration followed by an empty ccaa element.
      /// </summary>
      public string GetFullData()
      {      
         StringBuilder allCCAXmlBuilder = new StringBuilder();
         // The count is read once before the loop, so entries added while the loop runs are not
         // visited.
         int count = Runtime_.CasteList.Count;
         for (int ii = 0; ii < count; ii++)
         {
            XCasteBase xCaste = Runtime_.CasteList.Get(ii);
            if (xCaste != null)
            {
               HCaste hCaste = xCaste.RefCaste;
               if (hCaste != null)
               {
                  SCaste pCaste = hCaste.SCaste;
                  // A new builder is made for each caste, with the same settings the private List
                  // helpers use, so all of them produce fragments in the same form.
                  CCAAXmlBuilder builder = new CCAAXmlBuilder(ProfileControllingOptions.AspectsFromAll,
                        CCAAXmlBuilder.IncludedValues.All, false, true, false, false, false, false, false);

                  allCCAXmlBuilder.Append(builder.BuildCasteXmlString(pCaste));
               }
            }
         }

         return BuildXmlDocument(allCCAXmlBuilder.ToString());
      }

      public void Revert()
      {
         Runtime_.Revert();
      }

      public void Factory()
      {
         Runtime_.Factory();
      }

      public void Refresh()
      {
         Runtime_.Refresh();
      }

      /// <summary>
      /// Returns a shared connection point for value events at cast depth. A later call with the
      /// same connection point type, event type and cast name gets the same object back and raises
      /// its count, and each holder is expected to call Destroy once.
      /// </summary>
      public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType,
                                    string castName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         // The key joins the enum member names and the cast name with dots. For example, Dispatch,
         // Changed and cast "Pump" give "Dispatch.Changed.Pump".
         string key = Enum.GetName(typeof(C4ConnectionPointType), connectionPointType) + "."
                                    + Enum.GetName(typeof(C4ValueEventType), eventType) + "."
                                    + castName;

         IC4ConnectionPoint eventSource = null;

         // Lookup, creation and counting all happen under the lock that Destroy also takes. Two
         // callers asking for the same key therefore get one object with a count of 2, not two
         // separate objects.
         lock (SynchObject_)
         {
            if (ConnectionPoints_.ContainsKey(key))
            {
               eventSource = ConnectionPoints_[key];
               RefCount_[eventSource] = RefCount_[eventSource] + 1;
            }
            else
            {
               // Only Dispatch selects the dispatch-interface point; every other connection point
               // type gets the dual one.
               if (connectionPointType == C4ConnectionPointType.Dispatch)
               {
                  eventSource = new C4DispatchConnectionPoint(key, this, eventType, castName);
               }
               else
               {
                  eventSource = new C4DualConnectionPoint(key, this, eventType, castName);
               }

               // The new point is stored under its key with a count of 1. Destroy uses the same
               // key to remove it on the last release.
               ConnectionPoints_[key] = eventSource;
               RefCount_[eventSource] = 1;
            }
         }

         return eventSource;
      }

      /// <summary>
      /// Adapter-depth variant. The adapter name becomes a fourth key segment, as in
      /// "Dispatch.Updated.Pump.Inlet", and the created point reports its events at adapter level.
      /// </summary>
      public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType,
                                    string castName, string adapterName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         string key = Enum.GetName(typeof(C4ConnectionPointType), connectionPointType) +
                        "." + Enum.GetName(typeof(C4ValueEventType), eventType) + "." + castName
                            + "." + adapterName;

         IC4ConnectionPoint eventSource = null;

         lock (SynchObject_)
         {
            if (ConnectionPoints_.ContainsKey(key))
            {
               eventSource = ConnectionPoints_[key];
               RefCount_[eventSource] = RefCount_[eventSource] + 1;
            }
            else
            {
               if (connectionPointType == C4ConnectionPointType.Dispatch)
               {
                  eventSource = new C4DispatchConnectionPoint(key, this, eventType, castName, adapterName);
               }
               else
               {
                  eventSource = new C4DualConnectionPoint(key, this, eventType, castName, adapterName);
               }

               ConnectionPoints_[key] = eventSource;
               RefCount_[eventSource] = 1;
            }
         }

         return eventSource;
      }

      /// <summary>
      /// Aspect-depth variant, with a five-segment key ending in the aspect name. The char '.'
      /// concatenates the same way as the string ".".
      /// </summary>
      public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType, C4ValueEventType eventType,
                                    string castName, string adapterName, string aspectName)
      {
         if (castName == null)
         {
            throw new COMException("castName", NullArgument);
         }

         if (adapterName == null)
         {
            throw new COMException("adapterName", NullArgument);
         }

         if (aspectName == null)
         {
            throw new COMException("aspectName", NullArgument);
         }

         string key = Enum.GetName(typeof(C4ConnectionPointType), connectionPointType) +
                        "." + Enum.GetName(typeof(C4ValueEventType), eventType) + "." + castName
                            + "." + adapterName + '.' + aspectName;

         IC4ConnectionPoint eventSource = null;

         lock (SynchObject_)
         {
            if (ConnectionPoints_.ContainsKey(key))
            {
               eventSource = ConnectionPoints_[key];
               RefCount_[eventSource] = RefCount_[eventSource] + 1;
            }
            else
            {
               if (connectionPointType == C4ConnectionPointType.Dispatch)
               {
                  eventSource = new C4DispatchConnectionPoint(key, this, eventType, castName,
                                                               adapterName, aspectName);
               }
               else
               {
                  eventSource = new C4DualConnectionPoint(key, this, eventType, castName, adapterName, aspectName);
               }

               ConnectionPoints_[key] = eventSource;
               RefCount_[eventSource] = 1;
            }
         }

         return eventSource;
      }

      /// <summary>
      /// Runtime-event variant. No names are involved, so the key is just the two enum names, for
      /// example "Dispatch.LanguageChanged", and every caller with that pair shares one point until
      /// its last Destroy.
      /// </summary>
      public IC4ConnectionPoint GetConnectionPoint(C4ConnectionPointType connectionPointType,
                                          C4RuntimeEventType eventType)
      {
         string key = Enum.GetName(typeof(C4ConnectionPointType), connectionPointType)
                        + "." + Enum.GetName(typeof(C4RuntimeEventType), eventType);

         IC4ConnectionPoint eventSource = null;

         lock (SynchObject_)
         {
            if (ConnectionPoints_.ContainsKey(key))
            {
               eventSource = ConnectionPoints_[key];
               RefCount_[eventSource] = RefCount_[eventSource] + 1;
            }
            else
            {
               if (connectionPointType == C4ConnectionPointType.Dispatch)
               {
                  eventSource = new C4DispatchConnectionPoint(key, this, eventType);
               }
               else
               {
                  eventSource = new C4DualConnectionPoint(key, this, eventType);
               }

               ConnectionPoints_[key] = eventSource;
               RefCount_[eventSource] = 1;
            }
         }

         return eventSource;
      }

      /// <summary>
      /// Returning null gives this remoting object an unlimited lease, so it is not disconnected
      /// after an idle period while clients still hold it.
      /// </summary>
      public override object InitializeLifetimeService()
      {
         return (null);
      }

      /// <summary>
      /// Base class for both kinds of connection point. It records which event it serves and at
      /// what depth, keeps its own list of handlers, and links that list either to the outer
      /// object's runtime events or to a runtime value subscription. Every change to its state
      /// happens while holding the outer object's lock.
      /// </summary>
      public abstract class C4ConnectionPoint : MarshalByRefObject, IC4ConnectionPoint
      {
         /// <summary>
         /// Runtime-event constructor. No names are stored, so EventLevel_ would report cast level,
         /// but that level is only read for value events.
         /// </summary>
         public C4ConnectionPoint(string key, CCCCom com, C4RuntimeEventType eventType)
         {
            if (key == null)
            {
               throw new COMException("key", NullArgument);
            }

            if (com == null)
            {
               throw new COMException("com", NullArgument);
            }

            Com_ = com;
            // The event type is stored as an int so that either enum fits in one field. Destroy's
            // switch lists members of both enums as case labels, which the compiler accepts only
            // while their numeric values stay distinct.
            EventType_ = (int)eventType;
            Key_ = key;
            Destroyed_ = false;
         }

         /// <summary>
         /// Cast-depth value-event constructor. The adapter and aspect constructors chain through
         /// it, so a point with an aspect name always has adapter and cast names too, which
         /// EventLevel_ relies on.
         /// </summary>
         public C4ConnectionPoint(string key, CCCCom com, C4ValueEventType eventType, string casteName)
         {
            if (key == null)
            {
               throw new COMException("key", NullArgument);
            }

            if (com == null)
            {
               throw new COMException("com", NullArgument);
            }

            if (casteName == null)
            {
               throw new COMException("casteName", NullArgument);
            }

            Com_ = com;
            EventType_ = (int)eventType;
            CasteName_ = casteName;
            Key_ = key;
            Destroyed_ = false;
         }

         /// <summary>
         /// The chained constructor runs first, so a null key, owner or cast name is reported
         /// before a null adapter name.
         /// </summary>
         public C4ConnectionPoint(string key, CCCCom com, C4ValueEventType eventType,
                                                   string casteName, string adapterName)
            : this(key, com, eventType, casteName)
         {
            if (adapterName == null)
            {
               throw new COMException("adapterName", NullArgument);
            }

            AdapterName_ = adapterName;
         }

         /// <summary>
         /// Chains through the adapter constructor, so the aspect name is checked last and stored
         /// only after every other field is set.
         /// </summary>
         public C4ConnectionPoint(string key, CCCCom com, C4ValueEventType eventType, string casteName, 
                                                         string adapterName, string aspectName)
            : this(key, com, eventType, casteName, adapterName)
         {
            if (aspectName == null)
            {
               throw new COMException("aspectName", NullArgument);
            }

            AspectName_ = aspectName;
         }

         /// <summary>
         /// For a runtime event type, adding a handler puts the same delegate both on the outer
         /// object's event and on this point's list. For a value event type, the first handler
         /// triggers the runtime subscription, and later handlers share that single subscription.
         /// Both accessors throw the destroyed HRESULT once the point has been destroyed.
         /// </summary>
         public event RuntimeEventDelegate HandleEvent
         {
            add
            {
               lock (Com_.SynchObject_)
               {
                  if (Destroyed_)
                  {
                     throw new COMException("Connection Point has been destroyed", ConnectionPointDestroyed);
                  }

                  switch (EventType_)
                  {
                     case (int)C4RuntimeEventType.LanguageChanged:
                        Com_.LanguageChangedEvent_ += value;
                        break;

                     case (int)C4RuntimeEventType.RuntimeChanged:
                        Com_.RuntimeChangedEvent_ += value;
                        break;

                     case (int)C4RuntimeEventType.RuntimeUpdated:
                        Com_.RuntimeUpdatedEvent_ += value;
                        break;

                     default:
                        // This is checked before the handler is added below. If the handler were
                        // added first, the list would already be non-null and the runtime
                        // subscription would never be made.
                        if (HandleEvent_ == null)
                        {
                           switch (EventType_)
                           {
                              case (int)C4ValueEventType.Changed:
                                 SubscribeToValueChangesEvent();
                                 break;

                              case (int)C4ValueEventType.Updated:
                                 SubscribeToValueUpdatedEvent();
                                 break;
                           }
                        }
                        break;
                  }

                  HandleEvent_ += value;
               }
            }

            // Removal runs in reverse order. The handler leaves this point's list first, so the
            // null check below sees the list after removal and unsubscribes from the runtime only
            // when the last handler is gone.
            remove
            {
               lock (Com_.SynchObject_)
               {
                  if (Destroyed_)
                  {
                     throw new COMException("Connection Point has been destroyed", ConnectionPointDestroyed);
                  }

                  HandleEvent_ -= value;

                  switch (EventType_)
                  {
                     case (int)C4RuntimeEventType.LanguageChanged:
                        Com_.LanguageChangedEvent_ -= value;
                        break;

                     case (int)C4RuntimeEventType.RuntimeChanged:
                        Com_.RuntimeChangedEvent_ -= value;
                        break;

                     case (int)C4RuntimeEventType.RuntimeUpdated:
                        Com_.RuntimeUpdatedEvent_ -= value;
                        break;

                     default:
                        if (HandleEvent_ == null)
                        {
                           switch (EventType_)
                           {
                              case (int)C4ValueEventType.Changed:
                                 UnSubscribeFromValueChangesEvent();
                                 break;

                              case (int)C4ValueEventType.Updated:
                                 UnSubscribeFromValueUpdatedEvent();
                                 break;
                           }
                        }
                        break;
                  }
               }
            }
         }

         /// <summary>
         /// Releases one reference taken through GetConnectionPoint. While other holders remain, it
         /// only lowers the count. The last release detaches every handler still listed, drops the
         /// point from both dictionaries so the next request with that key builds a new one, and
         /// marks the point destroyed so any later add, remove or Destroy throws.
         /// </summary>
         public void Destroy()
         {
            lock(Com_.SynchObject_)
            {
               if (Destroyed_)
               {
                  throw new COMException("Connection Point has been destroyed", ConnectionPointDestroyed);
               }

               // Example: two GetConnectionPoint calls leave the count at 2. The first Destroy
               // lowers it to 1 and keeps all handlers attached, and the second Destroy reaches
               // this branch.
               if (Com_.RefCount_[this] == 1)
               {
                  if (HandleEvent_ != null)
                  {
                     switch (EventType_)
                     {
                        case (int)C4RuntimeEventType.LanguageChanged:
                           // Each handler on this point's list is removed from the shared event
                           // one at a time. Handlers added through another point that feeds the
                           // same event, such as the dual point alongside the dispatch point, stay
                           // attached.
                           foreach (RuntimeEventDelegate handler in HandleEvent_.GetInvocationList())
                           {
                              Com_.LanguageChangedEvent_ -= handler;
                           }
                           break;

                        case (int)C4RuntimeEventType.RuntimeChanged:
                           foreach (RuntimeEventDelegate handler in HandleEvent_.GetInvocationList())
                           {
                              Com_.RuntimeChangedEvent_ -= handler;
                           }
                           break;

                        case (int)C4RuntimeEventType.RuntimeUpdated:
                           foreach (RuntimeEventDelegate handler in HandleEvent_.GetInvocationList())
                           {
                              Com_.RuntimeUpdatedEvent_ -= handler;
                           }
                           break;

                        // A value event type holds one runtime subscription for the whole list, so
                        // a single unsubscribe releases it.
                        case (int)C4ValueEventType.Changed:
                           UnSubscribeFromValueChangesEvent();
                           break;

                        case (int)C4ValueEventType.Updated:
                           UnSubscribeFromValueUpdatedEvent();
                           break;
                     }

                     HandleEvent_ = null;
                  }

                  // The key removed here is the one built in GetConnectionPoint. The destroyed
                  // flag is set only here, on the last release.
                  Com_.RefCount_.Remove(this);
                  Com_.ConnectionPoints_.Remove(Key_);
                  Destroyed_ = true;
               }
               else
               {
                  // The handlers stay attached on this path, because the remaining holders still
                  // share them.
                  Com_.RefCount_[this] = Com_.RefCount_[this] - 1;
               }
            }
         }

         /// <summary>
         /// Same unlimited lease as the outer object, so a point stays reachable as long as clients
         /// hold it.
         /// </summary>
         public override object InitializeLifetimeService()
         {
            return (null);
         }

         /// <summary>
         /// Callback registered with the runtime for value events. Sinks receive a string built
         /// from the event level and the reported instance name, not the SCCAA itself.
         /// </summary>
         private void FireEvent(SCCAA sccaa)
         {
            if (HandleEvent_ != null)
            {
               InvokeEventDelegates(sccaa, HandleEvent_);
            }
         }

         private void InvokeEventDelegates(SCCAA sccaa, RuntimeEventDelegate delegates)
         {
            // The single string passed to every sink joins the level's member name and the
            // instance name with a colon. For example, an adapter-depth point reporting instance
            // "Valve2" sends "EVENT_LEVEL_ADAPTER:Valve2".
            string eventLevelData = Enum.GetName(typeof(EventLevel), EventLevel_) + ":" + sccaa.InstanceName;
            
            // Sinks are called one at a time. An exception from one sink is logged and the
            // remaining sinks are still called, so one failing client does not stop delivery to
            // the others.
            Delegate[] delegateArray = delegates.GetInvocationList();
            foreach (Delegate sink in delegateArray)
            {
               try
               {
                  object[] parameters = new object[1] { eventLevelData };
                  sink.DynamicInvoke(parameters);
               }
               catch (Exception exception)
               {
                  LogMessages.Exception(exception);
               }
            }
         }

         /// <summary>
         /// The depth comes from which names are set, checked deepest first: an aspect name means
         /// aspect level, otherwise an adapter name means adapter level, otherwise cast level.
         /// </summary>
         private EventLevel EventLevel_
         {
            get
            {
               EventLevel eventLevel;
               if (AspectName_ != null)
               {
                  eventLevel = EventLevel.EVENT_LEVEL_ASPECT;
               }
               else if (AdapterName_ != null)
               {
                  eventLevel = EventLevel.EVENT_LEVEL_ADAPTER;
               }
               else
               {
                  eventLevel = EventLevel.EVENT_LEVEL_CAST;
               }

               return eventLevel;
            }
         }

         /// <summary>
         /// Registers FireEvent with the runtime overload that matches the depth, passing only the
         /// names that depth needs. The unsubscribe methods below use the same mapping, so each
         /// removal matches its registration.
         /// </summary>
         private void SubscribeToValueUpdatedEvent()
         {
            switch (EventLevel_)
            {
               case EventLevel.EVENT_LEVEL_CAST:
                  Com_.Runtime_.SubscribeToValueUpdatedEvent(CasteName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ADAPTER:
                  Com_.Runtime_.SubscribeToValueUpdatedEvent(CasteName_, AdapterName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ASPECT:
                  Com_.Runtime_.SubscribeToValueUpdatedEvent(CasteName_, AdapterName_, AspectName_, FireEvent);
                  break;
            }
         }

         /// <summary>
         /// Same depth mapping as the updated-event subscription, but it registers FireEvent for
         /// value changes instead.
         /// </summary>
         private void SubscribeToValueChangesEvent()
         {
            switch (EventLevel_)
            {
               case EventLevel.EVENT_LEVEL_CAST:
                  Com_.Runtime_.SubscribeToValueChangesEvent(CasteName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ADAPTER:
                  Com_.Runtime_.SubscribeToValueChangesEvent(CasteName_, AdapterName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ASPECT:
                  Com_.Runtime_.SubscribeToValueChangesEvent(CasteName_, AdapterName_, AspectName_, FireEvent);
                  break;
            }
         }

         /// <summary>
         /// Each unsubscribe must pass the same names and the same FireEvent callback that were
         /// used to subscribe at that depth.
         /// </summary>
         private void UnSubscribeFromValueUpdatedEvent()
         {
            switch (EventLevel_)
            {
               case EventLevel.EVENT_LEVEL_CAST:
                  Com_.Runtime_.UnSubscribeFromValueUpdatedEvent(CasteName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ADAPTER:
                  Com_.Runtime_.UnSubscribeFromValueUpdatedEvent(CasteName_, AdapterName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ASPECT:
                  Com_.Runtime_.UnSubscribeFromValueUpdatedEvent(CasteName_, AdapterName_, AspectName_, FireEvent);
                  break;
            }
         }

         private void UnSubscribeFromValueChangesEvent()
         {
            switch (EventLevel_)
            {
               case EventLevel.EVENT_LEVEL_CAST:
                  Com_.Runtime_.UnSubscribeFromValueChangesEvent(CasteName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ADAPTER:
                  Com_.Runtime_.UnSubscribeFromValueChangesEvent(CasteName_, AdapterName_, FireEvent);
                  break;

               case EventLevel.EVENT_LEVEL_ASPECT:
                  Com_.Runtime_.UnSubscribeFromValueChangesEvent(CasteName_, AdapterName_, AspectName_, FireEvent);
                  break;
            }
         }

         /// <summary>
         /// The member names become part of the string sent to sinks, so renaming a member changes
         /// what clients receive.
         /// </summary>
         private enum EventLevel
         {
            EVENT_LEVEL_CAST,
            EVENT_LEVEL_ADAPTER,
            EVENT_LEVEL_ASPECT
         };

         /// <summary>
         /// This point's own handler list. For value events, whether it is null decides when the
         /// point subscribes to or unsubscribes from the runtime.
         /// </summary>
         private event RuntimeEventDelegate HandleEvent_;

         /// <summary>
         /// Owning object whose lock, dictionaries, events and runtime reference this point uses.
         /// </summary>
         private CCCCom Com_;
         private int EventType_;
         /// <summary>
         /// Null for runtime-event points. The adapter and aspect names are also null below their
         /// depth, which is exactly what EventLevel_ reads.
         /// </summary>
         private string CasteName_;
         private string AdapterName_;
         private string AspectName_;
         /// <summary>
         /// The dictionary key this point was stored under, used by Destroy to remove it.
         /// </summary>
         private string Key_;
         private bool Destroyed_;
      } // C4ConnectionPoint

      /// <summary>
      /// Behaves the same as the dispatch variant and differs only in the COM source interface it
      /// advertises. GetConnectionPoint picks it for every connection point type other than
      /// Dispatch.
      /// </summary>
      [ClassInterface(ClassInterfaceType.None)]
      [Guid("20EFDD9D-A72A-44bd-B59B-160CDF17028C")]
      [ComSourceInterfaces(typeof(IC4DualConnectionPoint))]
      public class C4DualConnectionPoint : C4ConnectionPoint
      {
         public C4DualConnectionPoint(string key, CCCCom com, C4RuntimeEventType eventType) :
                                                            base(key, com, eventType)
         {
         }

         public C4DualConnectionPoint(string key, CCCCom com, C4ValueEventType eventType, string casteName) :
                                                             base(key, com, eventType, casteName)
         {
         }

         public C4DualConnectionPoint(string key, CCCCom com, C4ValueEventType eventType, 
                                                   string casteName, string adapterName) :
                                                   base(key, com, eventType, casteName, adapterName)
         {
         }

         public C4DualConnectionPoint(string key, CCCCom com, C4ValueEventType eventType, 
                                                   string casteName, string adapterName, string aspectName) :
                                                   base(key, com, eventType, casteName, adapterName, aspectName)
         {
         }
      } // C4DualConnectionPoint

      /// <summary>
      /// Advertises the dispatch source interface and is created only when the requested connection
      /// point type is Dispatch.
      /// </summary>
      [ClassInterface(ClassInterfaceType.None)]
      [Guid("EBEA85D7-CF98-4c11-BC12-8693A2137E62")]
      [ComSourceInterfaces(typeof(IC4DispatchConnectionPoint))]
      public class C4DispatchConnectionPoint : C4ConnectionPoint
      {
         public C4DispatchConnectionPoint(string key, CCCCom com, C4RuntimeEventType eventType) :
                                                               base(key, com, eventType)
         {
         }

         public C4DispatchConnectionPoint(string key, CCCCom com, C4ValueEventType eventType, string casteName) :
                                                                base(key, com, eventType, casteName)
         {
         }

         public C4DispatchConnectionPoint(string key, CCCCom com, C4ValueEventType eventType,
                                                      string casteName, string adapterName) :
                                                      base(key, com, eventType, casteName, adapterName)
         {
         }

         public C4DispatchConnectionPoint(string key, CCCCom com, C4ValueEventType eventType,
                                                      string casteName, string adapterName, string aspectName) :
                                                      base(key, com, eventType, casteName, adapterName, aspectName)
         {
         }
      } // C4DispatchConnectionpoint

      /// <summary>
      /// Wraps already-built fragments in a UTF-8 declaration and a ccaa root element. The fragment
      /// is inserted unescaped, so the result is well-formed only if the fragments are.
      /// </summary>
      private string BuildXmlDocument(string xmlElement)
      {
         StringBuilder sb = new StringBuilder();
         sb.AppendFormat("<?xml version=\"1.0\" encoding=\"utf-8\"?><ccaa>{0}</ccaa>", xmlElement);
         return sb.ToString();
      }

      /// <summary>
      /// The three List helpers each serialize a single caste, adapter or aspect with the same
      /// builder settings as GetFullData, then wrap the result as a complete document. A null
      /// argument throws the invalid-arguments COMException.
      /// </summary>
      private string ListCasteAsXml(SCaste caste)
      {
         if (caste == null)
         {
            throw new COMException("caste", NullArgument);
         }

         CCAAXmlBuilder builder = new CCAAXmlBuilder(ProfileControllingOptions.AspectsFromAll,
                        CCAAXmlBuilder.IncludedValues.All, false, true, false, false, false, false, false);

         return BuildXmlDocument(builder.BuildCasteXmlString(caste));
      }

      private string ListAdapterAsXml(SAdapter adapter)
      {
         if (adapter == null)
         {
            throw new COMException("adapter", NullArgument);
         }

      CCAAXmlBuilder builder = new CCAAXmlBuilder(ProfileControllingOptions.AspectsFromAll,
                           CCAAXmlBuilder.IncludedValues.All, false, true, false, false, false, false, false);

         return BuildXmlDocument(builder.BuildAdapterXmlString(adapter));
      }

      private string ListAspectAsXml(SAspect aspect)
      {
         if (aspect == null)
         {
            throw new COMException("aspect", NullArgument);
         }

               CCAAXmlBuilder builder = new CCAAXmlBuilder(ProfileControllingOptions.AspectsFromAll,
                              CCAAXmlBuilder.IncludedValues.All, false, true, false, false, false, false, false);

         return BuildXmlDocument(builder.BuildAspectXmlString(aspect));
      }

      /// <summary>
      /// Raises the outer events sink by sink, so a failing handler is logged without stopping the
      /// others. Every sink receives the same parameters array.
      /// </summary>
      private void InvokeEventDelegates(RuntimeEventDelegate delegates, object[] parameters)
      {
         Delegate[] delegateArray = delegates.GetInvocationList();
         foreach (Delegate sink in delegateArray)
         {
            try
            {
               sink.DynamicInvoke(parameters);
            }
            catch (Exception exception)
            {
               LogMessages.Exception(exception);
            }
         }
      }

      /// <summary>
      /// HRESULT carried by every null-argument COMException thrown here and in the connection
      /// points; the exception message is the argument's name.
      /// </summary>
      private const int NullArgument = (int)C4Errors.HRESULT_INVALID_ARGS;
      /// <summary>
      /// HRESULT thrown when a destroyed connection point is used again.
      /// </summary>
      private const int ConnectionPointDestroyed = (int)C4Errors.HRESULT_CP_DESTROYED;

      /// <summary>
      /// These three events are fed by runtime-event connection points and raised by the Fire
      /// methods. Their handler lists are changed only while SynchObject_ is held.
      /// </summary>
      private event RuntimeEventDelegate LanguageChangedEvent_;
      private event RuntimeEventDelegate RuntimeChangedEvent_;
      private event RuntimeEventDelegate RuntimeUpdatedEvent_;

      /// <summary>
      /// Null until SetCCCReference runs. Connection points reach it through their owner to
      /// subscribe and unsubscribe.
      /// </summary>
      private ICOM Runtime_;
      private bool Connected_;
      /// <summary>
      /// Maps each connection point key to its live point. An entry is added and removed together
      /// with the point's count in RefCount_.
      /// </summary>
      private Dictionary<string, IC4ConnectionPoint> ConnectionPoints_;
      /// <summary>
      /// Number of outstanding GetConnectionPoint results per point. Destroy lowers it, and when
      /// the count is 1 it removes the point instead.
      /// </summary>
      private Dictionary<IC4ConnectionPoint, int> RefCount_;
      /// <summary>
      /// Lock guarding both dictionaries and the handler lists of the three events whenever
      /// connection points change them.
      /// </summary>
      private object SynchObject_;
   }
}
