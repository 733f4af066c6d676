/*
 * Runs the AEM parts together in this test process. The fixture setup writes registry entries for
 * two test sources, publishes a fresh EventManager as "AEM", has it load the sources, and then
 * fetches them back by name through Communications. The event manager and both sources are shared
 * by every test, so a test that binds on EventManager_ unbinds again. Sink managers are made fresh
 * for each check by NewSinkManager. Fire drives a source and polls until it has fired, and Copy
 * round-trips results through BinaryFormatter before they are checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Microsoft.Win32;
using NUnit.Framework;
using PRIRETIA.ACE.AEM.Test;
using PRIRETIA.ACE.CCC;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.NEWAEM.Foundation;

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// The AEM parts joined in this process as the CCC runtime joins them: the runtime's event manager,
    /// published as "AEM", loads TestSource0 and TestSource1 from the registry; AemTestSinkManagers
    /// register their sinks and actions with it.
    /// </summary>
    [TestFixture]
    public class AEMTests
    {
        const string SourcesKey = @"Software\PRIRETIA\ACE\Backup\Settings\Runtime\AEM\Sources";
        const string PackagesKey = @"SOFTWARE\PRIRETIA\ACE\Packages\";

        EventManager EventManager_;
        TestSource[] Sources_;

        [TestFixtureSetUp]
        public void LoadSources()
        {
            // Clears whatever an interrupted earlier run may have left, so that only TestSource0
            // and TestSource1 exist; the last test needs no key for TestSource2. Passing false
            // means a missing key raises no error.
            Registry.LocalMachine.DeleteSubKeyTree(SourcesKey, false);
            for (int index = 0; index < 2; ++index)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SourcesKey + @"\TestSource" + index))
                {
                    key.SetValue("Assembly", "TestSource");
                    key.SetValue("Type", "PRIRETIA.ACE.AEM.Test.TestSource");
                    key.SetValue("MinEvents", 2);
                    key.SetValue("MaxEvents", 3);
                }
            }
            // EventManager_ is published as "AEM" before LoadSources runs. ConnectToObject looks
            // in this process's published objects first, so any later lookup of "AEM" from this
            // process finds this instance rather than one in another process.
            EventManager_ = new EventManager();
            Communications.PublishObject(EventManager_, "AEM");
            EventManager_.LoadSources();
            // If no source was published under these names, here or in another process,
            // ConnectToObject gives null. The cast keeps that null, and the tests then fail at
            // their first use of Sources_.
            Sources_ = new[] { (TestSource)Communications.ConnectToObject("TestSource0"),
                               (TestSource)Communications.ConnectToObject("TestSource1") };
        }

        [TestFixtureTearDown]
        public void RemoveSources()
        {
            // Removes only the source entries written by LoadSources; the package entries are
            // removed by the test that writes them.
            Registry.LocalMachine.DeleteSubKeyTree(SourcesKey, false);
        }

        /// <summary>
        /// Each call registers the sink and its actions anew, so every check gets a manager with
        /// none of the reports of earlier checks. Several managers can register the same sink name
        /// within one test.
        /// </summary>
        static AemTestSinkManager NewSinkManager(string sinkName, params string[] actionNames)
        {
            AemTestSinkManager manager = new AemTestSinkManager();
            manager.RegisterSink(new SinkDescriptor(sinkName));
            foreach (string actionName in actionNames)
            {
                manager.AddAction(new ActionDescriptor(sinkName, actionName));
            }
            return manager;
        }

        /// <summary>Fires the event count times and waits until the source has fired the last one.</summary>
        static void Fire(TestSource source, EventDescriptor theEvent, int count)
        {
            // The source counts NumberToFire down on this same instance, which is what the poll
            // below reads. The loop gives up after 1000 polls of 5 ms, about five seconds. It
            // returns once firing is done, not once every action has run.
            EventToFire eventToFire = new EventToFire(theEvent.Name, count, 1);
            source.FireEvents(new[] { eventToFire });
            for (int wait = 0; wait < 1000; ++wait)
            {
                lock (source) // TestSource fires and counts down under this lock
                {
                    if (eventToFire.NumberToFire == 0)
                    {
                        return;
                    }
                }
                Thread.Sleep(5);
            }
            Assert.Fail("{0} was not fired {1} times", theEvent.Name, count);
        }

        static T Copy<T>(T graph)
        {
            // The result shares no objects with the input, and every type in the graph must be
            // serializable. A deserialized Dictionary rebuilds its lookup from its keys'
            // GetHashCode.
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, graph);
                stream.Position = 0;
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        [Test]
        public void RuntimeLoadsThePackageWhoseCheckCreatesTheSinkManagerOnce()
        {
            string location = AppDomain.CurrentDomain.BaseDirectory;
            // Both package entries give the test's base directory as Location, in the layout
            // Settings.ReadPackage reads: Packages\<name> with the values Location and NAME.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PackagesKey + "AemTestAspect"))
            {
                key.SetValue("Location", location);
                key.SetValue("NAME", "AemTestAspect");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PackagesKey + "AemTestNoManifest"))
            {
                key.SetValue("Location", location);
                key.SetValue("NAME", "AemTestNoManifest");
            }
            try
            {
                // Whatever is published under the key before loading (possibly null, or another
                // process's manager) must differ from what the first LoadPackages leaves there.
                object before = Communications.ConnectToObject(AemTestSinkManager.AEM_TEST_SINK_MANAGER_KEY);
                // Both registered packages are loaded by this call, so it must get through both
                // entries without throwing for the test to pass.
                Program.LoadPackages(new HAdapter());
                object created = Communications.ConnectToObject(AemTestSinkManager.AEM_TEST_SINK_MANAGER_KEY);
                Assert.IsInstanceOf<AemTestSinkManager>(created);
                Assert.AreNotSame(before, created);

                // A second load must leave the manager made by the first in place rather than
                // publish a new one.
                Program.LoadPackages(new HAdapter());
                Assert.AreSame(created, Communications.ConnectToObject(AemTestSinkManager.AEM_TEST_SINK_MANAGER_KEY));
            }
            finally
            {
                // These deletions run even when an assert fails, so later calls to LoadPackages do
                // not find these packages.
                Registry.LocalMachine.DeleteSubKeyTree(PackagesKey + "AemTestAspect", false);
                Registry.LocalMachine.DeleteSubKeyTree(PackagesKey + "AemTestNoManifest", false);
            }
        }

        [Test]
        public void BindingMonitorReportsEachBrokenRule()
        {
            // One binding, of the action Action of sink BindingSink to the first event of
            // TestSource0, serves every check below. BindingDescriptor equality ignores Enabled
            // and compares only the four names.
            EventDescriptor theEvent = Sources_[0].GetEvents()[0];
            BindingDescriptor binding = new BindingDescriptor(new ActionDescriptor("BindingSink", "Action"), theEvent, true);

            // Each check takes a new manager so that its reports start empty. StartBindingsTest
            // returns a broken rule as text, or null when none was found.
            AemTestSinkManager manager = NewSinkManager("BindingSink", "Action");
            manager.ReportBindingRemoved(binding);
            Assert.AreEqual("Failed. Trying to remove binding that does not exist.", manager.StartBindingsTest(5000));

            manager = NewSinkManager("BindingSink", "Action");
            manager.ReportBindingCreated(binding);
            manager.ReportBindingCreated(binding);
            Assert.AreEqual("Failed. Trying to enable enabled or disable disabled binding.", manager.StartBindingsTest(5000));

            manager = NewSinkManager("BindingSink", "Action");
            manager.ReportBindingCreated(binding);
            manager.ReportBindingRemoved(binding);
            Assert.AreEqual("Failed. No event has ben reported while the binding was enabled.", manager.StartBindingsTest(5000));

            manager = NewSinkManager("BindingSink", "Action");
            // This Bind comes without a creation report. The binding stays bound on EventManager_
            // through the next check and is only unbound after it, so that check's second Fire
            // still delivers after its removal report.
            EventManager_.Bind(binding);
            Fire(Sources_[0], theEvent, 1);
            Assert.AreEqual("Failed. Event arrived before the binding has been created.", manager.StartBindingsTest(5000));

            // removal reported while the event manager still delivers
            manager = NewSinkManager("BindingSink", "Action");
            manager.ReportBindingCreated(binding);
            Fire(Sources_[0], theEvent, 1);
            manager.ReportBindingRemoved(binding);
            Fire(Sources_[0], theEvent, 1);
            Assert.AreEqual("Failed. Event arrived after the binding has been disabled.", manager.StartBindingsTest(5000));
            EventManager_.Unbind(binding);

            // the rules kept: nothing arrives once Unbind has returned; the test ends after its time
            manager = NewSinkManager("BindingSink", "Action");
            // The creation report comes before Bind, and Unbind comes before the removal report,
            // so no event falls outside an enabled period. The single Fire between the removal
            // report and the next creation report runs while the binding is unbound.
            manager.ReportBindingCreated(binding);
            EventManager_.Bind(binding);
            Fire(Sources_[0], theEvent, 2);
            EventManager_.Unbind(binding);
            manager.ReportBindingRemoved(binding);
            Fire(Sources_[0], theEvent, 1);
            manager.ReportBindingCreated(binding);
            EventManager_.Bind(binding);
            Fire(Sources_[0], theEvent, 1);
            EventManager_.Unbind(binding);
            Stopwatch watch = Stopwatch.StartNew();
            // With a time of 1000 ms, the test must return null within 1900 ms, which leaves 900
            // ms beyond its time.
            Assert.IsNull(manager.StartBindingsTest(1000));
            Assert.Less(watch.ElapsedMilliseconds, 1900, "The bindings test ran past its time");
        }

        [Test]
        public void LoadTestCountsEachDeliveryToEachBoundAction()
        {
            // Action0 and Action1 are bound to the same event of TestSource0, and Action2 to an
            // event of TestSource1. Deliveries must therefore be counted per binding, not per
            // event or per source.
            AemTestSinkManager manager = NewSinkManager("LoadSink", "Action0", "Action1", "Action2");
            List<EventDescriptor> events = Sources_[0].GetEvents();
            EventDescriptor otherSourceEvent = Sources_[1].GetEvents()[0];
            BindingDescriptor[] bindings =
            {
                new BindingDescriptor(new ActionDescriptor("LoadSink", "Action0"), events[0], true),
                new BindingDescriptor(new ActionDescriptor("LoadSink", "Action1"), events[0], true),
                new BindingDescriptor(new ActionDescriptor("LoadSink", "Action2"), otherSourceEvent, true)
            };
            foreach (BindingDescriptor binding in bindings)
            {
                EventManager_.Bind(binding);
            }
            manager.ReportBindingCreated(bindings[0]); // a binding report in the queue counts for no action

            // Expected counts: events[0] fired 3 times gives 3 to Action0 and 3 to Action1;
            // events[1] reaches no action; the TestSource1 event fired 2 times gives 2 to Action2.
            Fire(Sources_[0], events[0], 3);
            Fire(Sources_[0], events[1], 2); // bound to no action
            Fire(Sources_[1], otherSourceEvent, 2);
            // Every event has been fired before StartLoadTest is called, so the counts checked
            // below take in deliveries that happen before the load test starts.
            manager.StartLoadTest(8, 200);
            // Polls up to 100 times at 50 ms intervals, about five seconds, for the test to end.
            for (int wait = 0; wait < 100 && !manager.IsTestFinished; ++wait)
            {
                Thread.Sleep(50);
            }
            // Unbinding comes before the asserts, so a failing assert leaves none of these
            // bindings on the shared event manager.
            foreach (BindingDescriptor binding in bindings)
            {
                EventManager_.Unbind(binding);
            }

            Assert.IsTrue(manager.IsTestFinished, "The load test did not end after its quiet time");
            // the sink keys its counts by descriptors of its own; the suite looks them up, across processes,
            // by descriptors made from the action and the event
            Dictionary<BindingDescriptor, RunData> results = Copy(manager.TestResults);
            // There are three entries, one for each bound pair; the unbound events[1] adds no
            // entry.
            Assert.AreEqual(3, results.Count);
            Assert.AreEqual(3, results[bindings[0]].RunNumber);
            Assert.AreEqual(3, results[bindings[1]].RunNumber);
            Assert.AreEqual(2, results[bindings[2]].RunNumber);
        }

        [Test]
        public void TestSourceAddsEachEventOnceAndRejectsUnsupportedEventsAndMissingRegistryKey()
        {
            // Sources_[1] is shared with the other tests, so the added event is stopped again
            // after the check. A second StartFiringEvent for the same descriptor must give false.
            EventDescriptor added = Sources_[1].CreateEvent("AddedEvent");
            Assert.IsTrue(Sources_[1].StartFiringEvent(added));
            Assert.IsFalse(Sources_[1].StartFiringEvent(added));
            Sources_[1].StopFiringEvent(added);


            // An event name the source does not have makes FireEvents throw AEMException, with
            // that name in the message.
            AEMException error = Assert.Throws<AEMException>(
                () => Sources_[0].FireEvents(new[] { new EventToFire("NoSuchEvent", 1, 1) }));
            Assert.AreEqual("Event NoSuchEvent is not supported", error.Message);

            // the third TestSource of this process finds no key TestSource2
            error = Assert.Throws<AEMException>(() => new TestSource());
            // The name in the message holds only while no other test in this process constructs a
            // TestSource before this one. Setup writes keys for indices 0 and 1 only.
            Assert.AreEqual("Failed to initialize test source TestSource2. Registry is invalid.", error.Message);
        }
    }
}
