/*
 * Runs end-to-end NUnit checks on an event manager. Each test writes test source and sink package
 * entries under HKLM, starts CCC.EXE, reaches the Runtime, AEM, test source and sink-manager
 * objects through Communications, and checks what they report. The load test binds each event to
 * random actions, fires known counts and compares per-binding invocation counts. The binding test
 * keeps sources firing while a background thread adds and removes random bindings and reports each
 * change to the sink manager. State is shared through SourceEvents_, SinkActions_ and Bindings_,
 * which are filled in that order. Teardown runs in a finally block that swallows its own errors,
 * so a cleanup failure does not replace the test's outcome.
 */
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.LOG.Foundation.Private;
using Microsoft.Win32;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;

using PRIRETIA.ACE.NEWAEM.Foundation;
using PRIRETIA.ACE.AEM.Test;



namespace PRIRETIA.ACE.AEM.Nunit.Test
{
   [Serializable]
   [TestFixture]
   public class AEMNunitTests
   {
      /// <summary>
      /// These are load-test defaults. ReadConfigParameters can override each one from appSettings,
      /// using the field's own name as the key.
      /// </summary>
      private int LOAD_TEST_SOURCES_NUM = 5;
      private int LOAD_TEST_MIN_EVENTS_PER_SOURCE = 15;
      private int LOAD_TEST_MAX_EVENTS_PER_SOURCE = 25;

      private int LOAD_TEST_SINKS_NUM = 5;
      private int LOAD_TEST_MIN_ACTIONS_PER_SINK = 15;
      private int LOAD_TEST_MAX_ACTIONS_PER_SINK = 20;

      /// <summary>
      /// Random.Next excludes its upper bound. With these defaults, each event fires 1000 to 1499
      /// times, with a frequency value of 5 to 9.
      /// </summary>
      private int LOAD_TEST_MIN_EVENTS_TO_FIRE = 1000;
      private int LOAD_TEST_MAX_EVENTS_TOFIRE  = 1500;
      private int LOAD_TEST_MIN_FIRE_FREQUENCY =    5;
      private int LOAD_TEST_MAX_FIRE_FREQUENCY =   10;

      /// <summary>
      /// With these defaults, each event gets 5 to 9 bindings, and SetupBindings caps that at the
      /// total number of actions.
      /// </summary>
      private int LOAD_TEST_MIN_BINDINGS_PER_EVENT = 5;
      private int LOAD_TEST_MAX_BINDING_PER_EVENT = 10;

      /// <summary>
      /// This value is both the finish timeout given to the sink manager and the Thread.Sleep
      /// interval, in milliseconds, between IsTestFinished polls.
      /// </summary>
      private int LOAD_TEST_TEST_FINISH_TIMEOUT = 10000;

      private int BINDING_TEST_SOURCES_NUM = 5;
      private int BINDING_TEST_MIN_EVENTS_PER_SOURCE = 15;
      private int BINDING_TEST_MAX_EVENTS_PER_SOURCE = 25;

      private int BINDING_TEST_SINKS_NUM = 5;
      private int BINDING_TEST_MIN_ACTIONS_PER_SINK = 15;
      private int BINDING_TEST_MAX_ACTIONS_PER_SINK = 20;

      private int BINDING_TEST_MIN_FIRE_FREQUENCY                 =  5;
      private int BINDING_TEST_MAX_FIRE_FREQUENCY                 = 10;
      /// <summary>
      /// The binding changer waits a random 300 to 499 ms between changes, because Next excludes
      /// the maximum.
      /// </summary>
      private int BINDING_TEST_MIN_WAIT_BETWEEN_BINDING_CHANGES_MLS = 300;
      private int BINDING_TEST_MAX_WAIT_BETWEEN_BINDING_CHANGES_MLS = 500;
      /// <summary>
      /// This is 60000, passed unchanged to StartBindingsTest.
      /// </summary>
      private int BINDING_TEST_DURATION = 60 * 1000; 

      private int CCC_SOURCE_NUMBER = 4;

      /// <summary>
      /// When true, paths come from the test assembly's own directory instead of an installed
      /// package's Location.
      /// </summary>
      private bool DEVELOPER = false;

      
      /// <summary>
      /// One subkey per test source, named TestSource0, TestSource1 and so on, is created under
      /// this HKLM key.
      /// </summary>
      private static readonly string REG_SOURCES_KEY = @"Software\PRIRETIA\ACE\Backup\Settings\Runtime\AEM\Sources";
      /// <summary>
      /// This HKLM key holds the test aspect package entry. SetupSinks recreates it on every run
      /// and RemoveSinks deletes it.
      /// </summary>
      private static readonly string REG_TEST_ASPECT_KEY = @"SOFTWARE\PRIRETIA\ACE\Packages\AemTestAspect";

      private static readonly string SOURCE_NAME_PREFIX = "TestSource";
      private static readonly string REG_ASSEMBLY_VALUE_NAME = "Assembly";
      private static readonly string REG_ASSEMBLY_TYPE_NAME = "Type";

      private static readonly string SINK_NAME_PREFIX = "TestSink";

      private static readonly string ACTION_NAME_PREFIX = "Action";

      private static readonly string MANIFEST_FILE = "AemTestAspect.xml";
      private static readonly string REG_FINGERPRINT_VALUE_NAME = "FingerPrint";
      private static readonly string REG_LOCATION_VALUE_NAME = "Location";
      private static readonly string REG_NAME_VALUE_NAME = "NAME";

      private static readonly string REG_MIN_EVENTS_PER_SOURCE = "MinEvents";
      private static readonly string REG_MAX_EVENTS_PER_SOURCE = "MaxEvents";

      private static readonly string CORE_IMPLEMENTATION = "Core-Implementation";
      private static readonly string CORE_STATIC = "Core-Static";

      /// <summary>
      /// These are remote proxies indexed 0 to SourceNumber_-1, matching the registry subkeys with
      /// the same index.
      /// </summary>
      private TestSource[] TestSources_;
      private IEventManager EventManager_;
      /// <summary>
      /// Maps each source name to the event list the source itself returns. TestLoadedSourcesData
      /// fills it after cross-checking it against the event manager.
      /// </summary>
      private Dictionary<string, List<EventDescriptor>> SourceEvents_;
      private Dictionary<string, List<ActionDescriptor>> SinkActions_;
      /// <summary>
      /// Holds the expected bindings. In the load test, RunData.RunNumber accumulates the expected
      /// invocation count per binding. In the binding test, it mirrors the bindings the changer
      /// thread creates and removes.
      /// </summary>
      private Dictionary<BindingDescriptor, RunData> Bindings_;
      private AemTestSinkManager TestSinkManager_;

      private Random RandomGenerator_;

      /// <summary>
      /// Kept so RemoveSources deletes exactly the subkeys SetupSources created.
      /// </summary>
      private int SourceNumber_;

      private AutoResetEvent BindingChangerExitEvent_;
      private Thread BindingChangerThread_;

      /// <summary>
      /// Both tests call RunCLI on the same fixture instance, and this flag keeps
      /// Communications.Initialize to a single call.
      /// </summary>
      private bool CommunicationInitialized_ = false;

      [TestFixtureSetUp]
      public void SetupTests()
      {
         ReadConfigParameters();
         // The seed comes from the clock, so counts and bindings differ between runs. The int cast
         // keeps only the low 32 bits of the ticks.
         RandomGenerator_ = new Random((int) DateTime.Now.Ticks);
      }

      [Test]
      [Category("Bindings")]
      public void TestBindings()
      {
         try
         {
            SetupBindingTestsEnvironment();
            RunBindingTest();
         }
         finally
         {
            try
            {
               StopBindingTestsEnvironment();
            }
            catch (Exception)
            {
            }
         }
      }

      [Test]
      [Category("Load")]
      public void TestLoad()
      {
         try
         {
            SetupLoadTestsEnvironment();
            RunLoadTest();
         }
         finally
         {
            try
            {
               StopLoadTestsEnvironment();
            }
            catch (Exception)
            {
            }
         }
      }

      /// <summary>
      /// Builds a firing plan per source. Before firing, it adds each event's fire count to every
      /// binding on that event. For example, an event fired 1200 times with 6 bindings adds 1200 to
      /// each of those six RunData entries and 7200 to expectedEventsNumber.
      /// </summary>
      private void RunLoadTest()
      {
         int expectedEventsNumber = 0;
         foreach (TestSource source in TestSources_)
         {
            string sourceName = source.Descriptor.Name;
            List<EventDescriptor> events = SourceEvents_[sourceName];

            EventToFire[] eventsToFire = new EventToFire[events.Count];
            int index = 0;
            foreach (EventDescriptor eventDescriptor in events)
            {
               int eventRunNumber = RandomGenerator_.Next(LOAD_TEST_MIN_EVENTS_TO_FIRE, LOAD_TEST_MAX_EVENTS_TOFIRE);
               eventsToFire[index++] = new EventToFire(eventDescriptor.Name, eventRunNumber,
                                                       RandomGenerator_.Next(LOAD_TEST_MIN_FIRE_FREQUENCY,
                                                                             LOAD_TEST_MAX_FIRE_FREQUENCY));

               // Bindings are matched by source name and event name with a linear scan over all
               // bindings, not by descriptor lookup.
               foreach (BindingDescriptor descriptor in Bindings_.Keys)
               {
                  if (descriptor.SourceName.Equals(eventDescriptor.SourceName) &&
                      descriptor.EventName.Equals(eventDescriptor.Name))
                  {
                     RunData runData = Bindings_[descriptor];
                     runData.RunNumber += eventRunNumber;
                     expectedEventsNumber += eventRunNumber;
                  }
               }
            }

            // Each source receives its plan before StartLoadTest gives the sink manager the
            // expected total.
            source.FireEvents(eventsToFire);
         }

         Console.WriteLine ();
         Console.WriteLine("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
         Console.WriteLine("! " + expectedEventsNumber + " action invocations are expected.");
         Console.WriteLine("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

         TestSinkManager_.StartLoadTest(expectedEventsNumber, LOAD_TEST_TEST_FINISH_TIMEOUT);

         // The loop sleeps a full timeout between checks, so once entered the wait rounds up to a
         // multiple of LOAD_TEST_TEST_FINISH_TIMEOUT.
         while (!TestSinkManager_.IsTestFinished)
         {
            Thread.Sleep(LOAD_TEST_TEST_FINISH_TIMEOUT);
         }


         Dictionary<BindingDescriptor, RunData> testResults = TestSinkManager_.TestResults;
         // Each expected binding must appear in the reported results with an equal count. Bindings
         // reported but not expected are not checked.
         foreach (BindingDescriptor descriptor in Bindings_.Keys)
         {
            Assert.IsTrue(testResults.ContainsKey(descriptor));
            RunData expectedRunData = Bindings_[descriptor];
            RunData reportedRunData = testResults[descriptor];
            Assert.AreEqual(expectedRunData.RunNumber, reportedRunData.RunNumber);
         }
      }

      /// <summary>
      /// In developer mode, the directory comes from the test assembly's CodeBase URI converted to
      /// a local path. Otherwise it is the Location of the installed Core-Static package, which
      /// must exist.
      /// </summary>
      private string GetWorkingDirectory()
      {
         if (DEVELOPER)
         {
            Uri uri = new Uri(this.GetType().Assembly.CodeBase);
            return Path.GetDirectoryName(uri.LocalPath);
         }
         else
         {
            PackageInfo package = Settings.ReadPackage(CORE_STATIC);
            Assert.IsNotNull(package);
            return package.Location;
         }
      }

      /// <summary>
      /// Starts CCC.EXE from the working directory with the arguments "Debug Runtime". It then
      /// tries to connect to the Runtime object once per second, up to 60 times (about a minute),
      /// and fails the test if no connection appears.
      /// </summary>
      private void RunCLI()
      {
         if (!CommunicationInitialized_)
         {
            Communications.Initialize(true, "AEMNunitTests");
            CommunicationInitialized_ = true;
         }

         string directory = GetWorkingDirectory();

         string pathToCCC = Path.Combine(directory, "CCC.EXE");
         Assert.IsTrue(System.IO.File.Exists(pathToCCC), "File {0} does not exist.", pathToCCC);

         Process proc = new Process();
         proc.StartInfo.FileName = pathToCCC;
         proc.StartInfo.WorkingDirectory = directory;
         proc.StartInfo.Arguments = "Debug Runtime";
         proc.Start();
         // Dispose releases only this Process object. The started process keeps running, and
         // StopCLI later finds it by name.
         proc.Dispose();

         Object connection = null;
         for (int wait = 0; wait < 60; ++wait)
         {
            connection = Communications.ConnectToObject("Runtime");
            if (connection != null)
            {
               break;
            }

            System.Threading.Thread.Sleep(1000);
         }

         Assert.IsNotNull(connection, "Failed to start CCC.exe");
      }

      /// <summary>
      /// Kills every process named CCC, including ones RunCLI did not start, and ignores any
      /// failure.
      /// </summary>
      private void StopCLI()
      {
         try
         {
            Process[] processes = Process.GetProcessesByName("CCC");
            foreach (Process process in processes)
            {
               process.Kill();
            }
         }
         catch (Exception)
         {
         }
      }


      /// <summary>
      /// Recreates subkeys TestSource0 to TestSource(n-1). Each one stores the assembly and type
      /// names plus MinEvents and MaxEvents values.
      /// </summary>
      private void SetupSources(int sourceNumber, int minEventsPerSource, int maxEventsPerSource)
      {
         // This is set before any registry write, so teardown deletes the same number of subkeys
         // even if setup stops partway.
         SourceNumber_ = sourceNumber;
         RegistryKey sourcesKey = Registry.LocalMachine.CreateSubKey(REG_SOURCES_KEY);
         Assert.IsNotNull(sourcesKey, "Failed to create Registry Key {0}", REG_SOURCES_KEY);

         using (sourcesKey)
         {
            for (int index = 0; index < sourceNumber; ++index)
            {
               RegistryKey key = sourcesKey.OpenSubKey(SOURCE_NAME_PREFIX + index);

               if (key != null)
               {
                  // The open handle is closed before DeleteSubKey removes the old subkey.
                  // DeleteSubKey throws if that subkey has children of its own.
                  key.Close();
                  sourcesKey.DeleteSubKey(SOURCE_NAME_PREFIX + index);
               }


               key = sourcesKey.CreateSubKey(SOURCE_NAME_PREFIX + index);


               Assert.IsNotNull(key, "Failed to create registry sub key {0}{1}", SOURCE_NAME_PREFIX, index);
               using (key)
               {
                  key.SetValue(REG_ASSEMBLY_VALUE_NAME, "TestSource");
                  key.SetValue(REG_ASSEMBLY_TYPE_NAME, "PRIRETIA.ACE.AEM.Test.TestSource");
                  key.SetValue(REG_MIN_EVENTS_PER_SOURCE, minEventsPerSource);
                  key.SetValue(REG_MAX_EVENTS_PER_SOURCE, maxEventsPerSource);
               }
            }
         }
      }

      /// <summary>
      /// Deletes subkeys 0 to SourceNumber_-1. The first exception, such as a missing subkey, ends
      /// the loop and is discarded.
      /// </summary>
      private void RemoveSources()
      {
         try
         {
            RegistryKey sourcesKey = Registry.LocalMachine.OpenSubKey(REG_SOURCES_KEY, true);
            using (sourcesKey)
            {
               for (int index = 0; index < SourceNumber_; ++index)
               {
                  sourcesKey.DeleteSubKey(SOURCE_NAME_PREFIX + index);
               }
            }
         }
         catch (Exception)
         {
         }
      }
      
      private void GetSources()
      {
         TestSources_ = new TestSource[SourceNumber_];
         for (int index = 0; index < SourceNumber_; ++index)
         {
            // The "as" cast yields null for an object of another type, so the assert catches a
            // wrong type as well as a missing one.
            TestSources_[index] = Communications.ConnectToObject(SOURCE_NAME_PREFIX + index) as TestSource;
            Assert.IsNotNull(TestSources_[index], "Failed to obtain TestSource{0}", index);
         }
      }

      private void GetTestSinkManager()
      {        
         TestSinkManager_ = Communications.ConnectToObject(AemTestSinkManager.AEM_TEST_SINK_MANAGER_KEY) as AemTestSinkManager;
         Assert.IsNotNull(TestSinkManager_, "Failed to obtain TestSinkManager");
      }

      private void GetEventManager()
      {
         EventManager_ = Communications.ConnectToObject("AEM") as IEventManager;
         Assert.IsNotNull(EventManager_, "Failed to obtain IEventManger");
      }

      /// <summary>
      /// Cross-checks each connected source against the event manager. The source name must be
      /// reported, the event counts must match, and each reported event must be a
      /// TestSourceEventDescriptor whose name the source also lists. Only then is the source's own
      /// list stored in SourceEvents_.
      /// </summary>
      private void TestLoadedSourcesData()
      {
         SourceEvents_ = new Dictionary<string, List<EventDescriptor>>();
         SourceDescriptor[] sources = EventManager_.GetSources();
         Dictionary<string, SourceDescriptor> sourceDescriptorsMap = new Dictionary<string, SourceDescriptor>(sources.Length);

         foreach (SourceDescriptor descriptor in sources)
         {
            // The indexer overwrites, so if names repeat, the last descriptor wins.
            sourceDescriptorsMap[descriptor.Name] = descriptor;
         }

         foreach (TestSource source in TestSources_)
         {
            string sourceName = source.Descriptor.Name;
            Assert.IsTrue(sourceDescriptorsMap.ContainsKey(sourceName), "Source {0} is not reported by EventManager",
                          sourceName);


            EventDescriptor[] reportedEvents = EventManager_.GetSourceEvents(sourceName);
            List<EventDescriptor> eventsList = source.GetEvents();
            Assert.AreEqual(eventsList.Count, reportedEvents.Length,
                            "Event manager reported wrong number of events for source {0}", sourceName);

            Dictionary<string, EventDescriptor> eventsMap = new Dictionary<string, EventDescriptor>(eventsList.Count);

            foreach (EventDescriptor descriptor in eventsList)
            {
               // Add throws if one source returns two events with the same name, which aborts the
               // setup.
               eventsMap.Add(descriptor.Name, descriptor);
            }


            foreach (EventDescriptor reportedEvent in reportedEvents)
            {
               Assert.IsInstanceOfType(typeof(TestSourceEventDescriptor), reportedEvent,
                                       "Reported event is of wrong type");
               Assert.IsTrue(eventsMap.ContainsKey(reportedEvent.Name), "Reported event is not expected");
            }

            SourceEvents_[sourceName] = eventsList;
         }
      }

      /// <summary>
      /// Registers each sink and then its actions with the sink manager. It then checks that the
      /// event manager lists every sink by name, with the same number of actions and every action
      /// name present.
      /// </summary>
      private void SetupActions(Dictionary<string, List<ActionDescriptor>> sinksActions)
      {
         SinkActions_ = sinksActions;

         foreach (string sinkName in sinksActions.Keys)
         {
            SinkDescriptor sinkDescriptor = new SinkDescriptor(sinkName);
            TestSinkManager_.RegisterSink(sinkDescriptor);
            List<ActionDescriptor> actions = sinksActions[sinkName];
            foreach (ActionDescriptor descriptor in actions)
            {
               TestSinkManager_.AddAction(descriptor);
            }
         }


         SinkDescriptor[] sinks = EventManager_.GetSinks();
         foreach (string sinkName in SinkActions_.Keys)
         {
            SinkDescriptor sink = null;
            foreach (SinkDescriptor descriptor in sinks)
            {
               if (sinkName == descriptor.Name)
               {
                  sink = descriptor;
                  break;
               }
            }
            Assert.IsNotNull(sink, "Failed to find sink {0}", sinkName);
            ActionDescriptor[] actions = EventManager_.GetSinkActions(sink);
            Assert.AreEqual(SinkActions_[sink.Name].Count, actions.Length,
                            "Reported actions number for sink {0} is wrong", sinkName);
            Dictionary<string, ActionDescriptor> map = new Dictionary<string, ActionDescriptor>();
            foreach (ActionDescriptor actionDescriptor in actions)
            {
               map[actionDescriptor.Name] = actionDescriptor;
            }

            foreach (ActionDescriptor descriptor in SinkActions_[sink.Name])
            {
               Assert.IsTrue(map.ContainsKey(descriptor.Name), "{0} action is not reported by sink {1}", descriptor.Name,
                             sink.Name);
            }
         }
      }

      /// <summary>
      /// Builds sinks TestSink0 to TestSink(n-1), each with Next(min, max) actions named Action0
      /// upward. With the defaults, each sink gets 15 to 19 actions. Action names repeat across
      /// sinks, and only the sink name in each descriptor tells them apart.
      /// </summary>
      private Dictionary<string, List<ActionDescriptor>> GetSinksForTest(int sinksNumber, int minActionsPerSink,
                                                                         int maxActionsPerSink)
      {
         Dictionary<string, List<ActionDescriptor>> map = new Dictionary<string, List<ActionDescriptor>>();

         for (int sinkIndex = 0; sinkIndex < sinksNumber; ++sinkIndex)
         {
            string sinkName = SINK_NAME_PREFIX + sinkIndex;
            int actionsNumber = RandomGenerator_.Next(minActionsPerSink, maxActionsPerSink);
            List<ActionDescriptor> actions = new List<ActionDescriptor>();
            for (int actionIndex = 0; actionIndex < actionsNumber; ++actionIndex)
            {
               ActionDescriptor descriptor = new ActionDescriptor(sinkName, ACTION_NAME_PREFIX + actionIndex);
               actions.Add(descriptor);
            }

            map[sinkName] = actions;
         }

         return map;
      }

      /// <summary>
      /// For each event, shuffles all actions from all sinks and binds the first k, where k =
      /// min(total actions, Next(min, max)). Because a shuffle has no repeats, an event is never
      /// bound twice to the same action. For example, 85 actions and a draw of 7 give 7 distinct
      /// bindings.
      /// </summary>
      private void SetupBindings()
      {
         Bindings_ = new Dictionary<BindingDescriptor, RunData>();
         foreach (KeyValuePair<string, List<EventDescriptor>> pair in SourceEvents_)
         {
            foreach (EventDescriptor eventDescriptor in pair.Value)
            {
               ActionDescriptor[] actions = RandomizeActionsSet();
               int bindingNumber = Math.Min(actions.Length, RandomGenerator_.Next(LOAD_TEST_MIN_BINDINGS_PER_EVENT,
                                                                                  LOAD_TEST_MAX_BINDING_PER_EVENT));

               for (int index = 0; index < bindingNumber; ++index)
               {
                  BindingDescriptor descriptor = new BindingDescriptor(actions[index], eventDescriptor, true);
                  EventManager_.Bind(descriptor);
                  Bindings_[descriptor] = new RunData();
               }
            }
         }

         // VerifyBindings runs after every Bind call, so the event manager's state is compared
         // against the complete Bindings_ set.
         VerifyBindings();
      }

      /// <summary>
      /// Shuffles by drawing a random index from a shrinking list and removing that item. For
      /// example, 3 actions are drawn from 3, then 2, then 1 remaining. Remove deletes the first
      /// item equal to the drawn descriptor.
      /// </summary>
      private ActionDescriptor[] RandomizeActionsSet()
      {
         ActionDescriptor[] actions = null;
         List<ActionDescriptor> tmpList = new List<ActionDescriptor>();
         foreach (List<ActionDescriptor> actionList in SinkActions_.Values)
         {
            tmpList.AddRange(actionList);
         }
         actions = new ActionDescriptor[tmpList.Count];
         {
            int number = tmpList.Count;
            for (int index = 0; index < number; ++index)
            {
               int randomActionIndex = RandomGenerator_.Next(0, tmpList.Count);
               ActionDescriptor descriptor = tmpList[randomActionIndex];
               actions[index] = descriptor;
               tmpList.Remove(descriptor);
            }

            return actions;
         }
      }

      /// <summary>
      /// Shuffles the whole action set to take one element, and returns null when there are no
      /// actions.
      /// </summary>
      private ActionDescriptor GetRandomAction()
      {
         ActionDescriptor[] actions = RandomizeActionsSet();  
         if (actions.Length == 0)
            return null;

         return actions[0];
      }

      private EventDescriptor[] RandomizeEventsSet()
      {
         EventDescriptor[] events = null;
         List<EventDescriptor> tmpList = new List<EventDescriptor>();
         foreach (List<EventDescriptor> eventList in SourceEvents_.Values)
         {
            tmpList.AddRange(eventList);
         }

         events = new EventDescriptor[tmpList.Count];
         {
            int number = tmpList.Count;
            for (int index = 0; index < number; ++index)
            {
               int randomEventIndex = RandomGenerator_.Next(0, tmpList.Count);
               EventDescriptor descriptor = tmpList[randomEventIndex];
               events[index] = descriptor;
               tmpList.Remove(descriptor);
            }

            return events;
         }
      }

      private EventDescriptor GetRandomEvent()
      {
         EventDescriptor[] events = RandomizeEventsSet();
         if (events.Length == 0)
            return null;

         return events[0];
      }

      /// <summary>
      /// Draws an index in [0, Count) and advances the enumerator index+1 times, so Current is the
      /// entry at that position. Index 0 takes one MoveNext and returns the first entry. Callers
      /// must ensure Bindings_ is not empty.
      /// </summary>
      private BindingDescriptor GetRandomBinding()
      {
         int index = RandomGenerator_.Next(0, Bindings_.Count);
         Dictionary<BindingDescriptor, RunData>.Enumerator enumerator = Bindings_.GetEnumerator();
         for (int i = 0; i <= index; ++i)
         {
            enumerator.MoveNext();
         }

         return enumerator.Current.Key;
      }

      /// <summary>
      /// The current value is kept when the key is missing or its text does not parse.
      /// </summary>
      private void ReadConfigParameter(string paramName, ref int setting)
      {
         string settingStr = ConfigurationManager.AppSettings[paramName];
         int value;
         if (settingStr != null && int.TryParse(settingStr, out value))
         {
            setting = value;
         }
      }

      private void ReadConfigParameter(string paramName, ref bool setting)
      {
         string settingStr = ConfigurationManager.AppSettings[paramName];
         bool value;
         if (settingStr != null && bool.TryParse(settingStr, out value))
         {
            setting = value;
         }
      }

      private void ReadConfigParameters()
      {
         ReadConfigParameter("LOAD_TEST_SOURCES_NUM", ref LOAD_TEST_SOURCES_NUM);
         ReadConfigParameter("LOAD_TEST_MIN_EVENTS_TO_FIRE", ref LOAD_TEST_MIN_EVENTS_TO_FIRE);
         ReadConfigParameter("LOAD_TEST_MAX_EVENTS_TOFIRE", ref LOAD_TEST_MAX_EVENTS_TOFIRE);
         ReadConfigParameter("LOAD_TEST_MIN_BINDINGS_PER_EVENT", ref LOAD_TEST_MIN_BINDINGS_PER_EVENT);
         ReadConfigParameter("LOAD_TEST_MAX_BINDING_PER_EVENT", ref LOAD_TEST_MAX_BINDING_PER_EVENT);
         ReadConfigParameter("LOAD_TEST_MIN_FIRE_FREQUENCY", ref LOAD_TEST_MIN_FIRE_FREQUENCY);
         ReadConfigParameter("LOAD_TEST_MAX_FIRE_FREQUENCY", ref LOAD_TEST_MAX_FIRE_FREQUENCY);
         ReadConfigParameter("LOAD_TEST_SINKS_NUM", ref LOAD_TEST_SINKS_NUM);
         ReadConfigParameter("LOAD_TEST_MIN_ACTIONS_PER_SINK", ref LOAD_TEST_MIN_ACTIONS_PER_SINK);
         ReadConfigParameter("LOAD_TEST_MAX_ACTIONS_PER_SINK", ref LOAD_TEST_MAX_ACTIONS_PER_SINK);
         ReadConfigParameter("LOAD_TEST_TEST_FINISH_TIMEOUT", ref LOAD_TEST_TEST_FINISH_TIMEOUT);
         ReadConfigParameter("LOAD_TEST_MIN_EVENTS_PER_SOURCE", ref LOAD_TEST_MIN_EVENTS_PER_SOURCE);
         ReadConfigParameter("LOAD_TEST_MAX_EVENTS_PER_SOURCE", ref LOAD_TEST_MAX_EVENTS_PER_SOURCE);

         ReadConfigParameter("BINDING_TEST_MIN_FIRE_FREQUENCY", ref BINDING_TEST_MIN_FIRE_FREQUENCY);
         ReadConfigParameter("BINDING_TEST_MAX_FIRE_FREQUENCY", ref BINDING_TEST_MAX_FIRE_FREQUENCY);
         ReadConfigParameter("BINDING_TEST_SINKS_NUM", ref BINDING_TEST_SINKS_NUM);
         ReadConfigParameter("BINDING_TEST_SOURCES_NUM", ref BINDING_TEST_SOURCES_NUM);
         ReadConfigParameter("BINDING_TEST_MIN_ACTIONS_PER_SINK", ref BINDING_TEST_MIN_ACTIONS_PER_SINK);
         ReadConfigParameter("BINDING_TEST_MAX_ACTIONS_PER_SINK", ref BINDING_TEST_MAX_ACTIONS_PER_SINK);
         ReadConfigParameter("BINDING_TEST_MIN_EVENTS_PER_SOURCE", ref BINDING_TEST_MIN_EVENTS_PER_SOURCE);
         ReadConfigParameter("BINDING_TEST_MAX_EVENTS_PER_SOURCE", ref BINDING_TEST_MAX_EVENTS_PER_SOURCE);
         ReadConfigParameter("BINDING_TEST_MIN_WAIT_BETWEEN_BINDING_CHANGES_MLS",
                             ref BINDING_TEST_MIN_WAIT_BETWEEN_BINDING_CHANGES_MLS);
         ReadConfigParameter("BINDING_TEST_MAX_WAIT_BETWEEN_BINDING_CHANGES_MLS",
                             ref BINDING_TEST_MAX_WAIT_BETWEEN_BINDING_CHANGES_MLS);
         ReadConfigParameter("BINDING_TEST_DURATION", ref BINDING_TEST_DURATION);
         ReadConfigParameter("DEVELOPER", ref DEVELOPER);
         ReadConfigParameter("CCC_SOURCE_NUMBER", ref CCC_SOURCE_NUMBER);
      }


      /// <summary>
      /// Registry entries are written before RunCLI starts CCC.EXE. TestLoadedSourcesData must fill
      /// SourceEvents_ and SetupActions must fill SinkActions_ before SetupBindings reads both.
      /// </summary>
      private void SetupLoadTestsEnvironment()
      {
         SetupSinks();
         SetupSources(LOAD_TEST_SOURCES_NUM, LOAD_TEST_MIN_EVENTS_PER_SOURCE, LOAD_TEST_MAX_EVENTS_PER_SOURCE);

         RunCLI();
         GetSources();
         GetEventManager();
         GetTestSinkManager();
         TestLoadedSourcesData();

         Dictionary<string, List<ActionDescriptor>> actions = GetSinksForTest(LOAD_TEST_SINKS_NUM,
                                                                              LOAD_TEST_MIN_ACTIONS_PER_SINK,
                                                                              LOAD_TEST_MAX_ACTIONS_PER_SINK);

         SetupActions(actions);
         SetupBindings();
      }

      private void StopLoadTestsEnvironment()
      {
         RemoveSinks();
         RemoveSources();
         StopCLI();
      }

      /// <summary>
      /// Outside developer mode, the manifest must sit in the Core-Implementation package's
      /// Location. In developer mode, the bare file name is checked relative to the current
      /// directory. The aspect key is then rebuilt with an empty fingerprint, a location and a
      /// name.
      /// </summary>
      private void SetupSinks()
      {
         String manifestFile= MANIFEST_FILE;

         // ReadPackage is called in both modes, but its result is asserted non-null and used only
         // outside developer mode.
         PackageInfo package = Settings.ReadPackage(CORE_IMPLEMENTATION);

         if (!DEVELOPER)
         {
            Assert.IsNotNull(package);

            manifestFile  = Path.Combine(package.Location, MANIFEST_FILE);
         }

         Assert.IsTrue(File.Exists(manifestFile), "Manifest file {0} does not exist", manifestFile);

         RegistryKey key = Registry.LocalMachine.OpenSubKey(REG_TEST_ASPECT_KEY);
         
         if (key != null)
         {
            key.Close();
            // DeleteSubKeyTree removes the key together with any subkeys, so no values from a
            // previous run remain.
            Registry.LocalMachine.DeleteSubKeyTree(REG_TEST_ASPECT_KEY);
         }

         key = Registry.LocalMachine.CreateSubKey(REG_TEST_ASPECT_KEY);
         Assert.IsNotNull(key, "Failed to create Registry Key {0}", REG_TEST_ASPECT_KEY);
         using (key)
         {
            key.SetValue(REG_FINGERPRINT_VALUE_NAME, "");

            if (DEVELOPER)
            {
               key.SetValue(REG_LOCATION_VALUE_NAME, AppDomain.CurrentDomain.BaseDirectory);
            }
            else
            {
               key.SetValue(REG_LOCATION_VALUE_NAME, package.Location);
            }

            key.SetValue(REG_NAME_VALUE_NAME, "AemTestAspect");
         }
      }

      private void RemoveSinks()
      {
         try
         {
            Registry.LocalMachine.DeleteSubKeyTree(REG_TEST_ASPECT_KEY);
         }

         catch (Exception)
         {
         }
      }




      private void StopBindingTestsEnvironment()
      {
         // Joining the changer thread first means no more bindings change while sinks, sources and
         // the process are torn down.
         StopBindingChanger();
         RemoveSinks();
         RemoveSources();
         StopCLI();
      }

      /// <summary>
      /// Starts every source firing at one random frequency, then starts the binding changer. The
      /// test fails if StartBindingsTest returns a non-null error string, and that string is used
      /// as the message.
      /// </summary>
      private void RunBindingTest()
      {
         foreach (TestSource source in TestSources_)
         {
            source.FireEvents(RandomGenerator_.Next(BINDING_TEST_MIN_FIRE_FREQUENCY, BINDING_TEST_MAX_FIRE_FREQUENCY));
         }

         StartBindingChanger();
         
         string error = TestSinkManager_.StartBindingsTest(BINDING_TEST_DURATION);

         Assert.IsNull(error, "Binding test failed. Error: {0}", error);
      }

      private void SetupBindingTestsEnvironment()
      {
         // The exit event is created before the rest of setup, so StopBindingChanger can always
         // signal it. A Join on a thread that was never created throws, and that exception is
         // caught.
         BindingChangerExitEvent_ = new AutoResetEvent(false);
         
         SetupSinks();
         SetupSources(BINDING_TEST_SOURCES_NUM, BINDING_TEST_MIN_EVENTS_PER_SOURCE, BINDING_TEST_MAX_EVENTS_PER_SOURCE);

         RunCLI();
         GetSources();
         GetEventManager();
         GetTestSinkManager();
         TestLoadedSourcesData();

         Dictionary<string, List<ActionDescriptor>> actions = GetSinksForTest(BINDING_TEST_SINKS_NUM,
                                                                              BINDING_TEST_MIN_ACTIONS_PER_SINK,
                                                                              BINDING_TEST_MAX_ACTIONS_PER_SINK);

         SetupActions(actions);

         // Starts with no bindings. The changer thread creates every binding in this test.
         Bindings_ = new Dictionary<BindingDescriptor, RunData>();
      }

      private void StartBindingChanger()
      {
         BindingChangerThread_ = new Thread(BindingChanger);
         BindingChangerThread_.Start();
      }

      private void StopBindingChanger()
      {
         try
         {
            BindingChangerExitEvent_.Set();
            BindingChangerThread_.Join();
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Waits a random 300 to 499 ms. WaitOne returns true once StopBindingChanger signals, which
      /// ends the loop. Otherwise it draws a new period and changes one binding.
      /// </summary>
      private void BindingChanger()
      {
         int period = RandomGenerator_.Next(BINDING_TEST_MIN_WAIT_BETWEEN_BINDING_CHANGES_MLS,
                                            BINDING_TEST_MAX_WAIT_BETWEEN_BINDING_CHANGES_MLS);
         bool exit = false;
         while (!exit)
         {
            exit = BindingChangerExitEvent_.WaitOne(period, false /*Exit context*/);
            if (!exit)
            {
               period = RandomGenerator_.Next(BINDING_TEST_MIN_WAIT_BETWEEN_BINDING_CHANGES_MLS,
                                              BINDING_TEST_MAX_WAIT_BETWEEN_BINDING_CHANGES_MLS);
               ChangeBinding();
            }
         }
      }

      /// <summary>
      /// Every binding the event manager reports for any known event or action must be in
      /// Bindings_. The check runs in that direction only, so an expected binding the manager lacks
      /// is not caught here.
      /// </summary>
      private void VerifyBindings()
      {
         foreach (KeyValuePair<string, List<EventDescriptor>> pair in SourceEvents_)
         {
            foreach (EventDescriptor eventDescriptor in pair.Value)
            {
               BindingDescriptor[] boundActions = EventManager_.GetBoundActions(eventDescriptor);

               foreach (BindingDescriptor d in boundActions)
               {

                  Assert.IsTrue(Bindings_.ContainsKey(d));
               }
            }
         }

         foreach (KeyValuePair<string, List<ActionDescriptor>> keyValuePair in SinkActions_)
         {
            foreach (ActionDescriptor actionDescriptor in keyValuePair.Value)
            {
               BindingDescriptor[] boundEvents = EventManager_.GetBoundEvents(actionDescriptor);

               foreach (BindingDescriptor d in boundEvents)
               {

                  Assert.IsTrue(Bindings_.ContainsKey(d));
               }
            }
         }
      }

      /// <summary>
      /// Flips a coin between removing and adding, forcing an add when Bindings_ is empty. An add
      /// tries up to 1000 random event/action pairs that are not already bound. If all 1000 fail,
      /// success stays false and the outer loop flips again.
      /// </summary>
      private void ChangeBinding()
      {
         bool success = false;

         while (!success)
         {
            // With no sinks or no sources, there is nothing to bind, and the method returns
            // without a change.
            if (SinkActions_.Count == 0 || SourceEvents_.Count == 0)
               return;

            bool remove = RandomGenerator_.Next(0, 2)==0;

            if (remove && Bindings_.Count == 0)
               remove = false;
            if (remove) //remove binding
            {
               BindingDescriptor descriptor = GetRandomBinding();
               Bindings_.Remove(descriptor);
               // Removal is reported to the sink manager after Unbind, whereas creation is
               // reported before Bind.
               EventManager_.Unbind(descriptor);
               TestSinkManager_.ReportBindingRemoved(descriptor);
               success = true;
            }
            else
            {
               int attempts = 0;
               while (!success  && attempts < 1000)
               {
                  ++attempts;
                  EventDescriptor eventDescriptor = GetRandomEvent();
                  ActionDescriptor actionDescriptor = GetRandomAction();

                  BindingDescriptor bindingDescriptor = new BindingDescriptor(actionDescriptor, eventDescriptor, true);
                  // Whether a pair is already bound is decided by BindingDescriptor's Equals and
                  // GetHashCode, not by reference.
                  if (!Bindings_.ContainsKey(bindingDescriptor))
                  {
                     TestSinkManager_.ReportBindingCreated(bindingDescriptor);
                     EventManager_.Bind(bindingDescriptor);
                     Bindings_[bindingDescriptor] = new RunData();
                     success = true;
                  }
               }
            }
         }

      }

   }
}
