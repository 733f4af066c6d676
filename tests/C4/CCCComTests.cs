// Tests of C4.CCCCom: IC4User over the runtime stand-in's ICOM, connection points and events, and the
// argument errors.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using C4;
using NUnit.Framework;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.LOG.Foundation.Implementation.Private;

namespace C4.Tests
{
    [TestFixture]
    public class CCCComTests
    {
        /// <summary>
        /// Every call below addresses this caste, adapter and aspect. GetConfig is expected to
        /// report Graphics as the runtime's only caste.
        /// </summary>
        const string Caste = "Graphics", Adapter = "Adapter0", Aspect = "OverDrive3";
        Process Runtime_;
        CCCCom Com_;
        /// <summary>
        /// This is the same object as Com_, seen through IC4User. The tests call through the
        /// interface, and Com_ stays available for Connected and FireLanguageChanged.
        /// </summary>
        IC4User User_;

        [TestFixtureSetUp]
        public void StartRuntime()
        {
            // the runtime stand-in as the README starts it; its own one, whatever other runtimes run
            string bin = Path.GetDirectoryName(typeof(CCCCom).Assembly.Location);
            // CCC is given the runtime executable as its argument. The process it starts has its
            // own Id, which later names the IPC channel used to reach it.
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(bin, "CCC"), Path.Combine(bin, "CCCRuntime.exe"));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Runtime_ = Process.Start(start);
            string line;
            // The read happens in the loop condition, so the body is empty. A null line means the
            // output closed before any line ended with " running", and the assert below then
            // fails.
            while ((line = Runtime_.StandardOutput.ReadLine()) != null && !line.EndsWith(" running"))
            {
            }
            Assert.IsNotNull(line, "the runtime stand-in did not start");
            // The communications layer must be up before any remote object is asked for.
            // StopRuntime destroys it again.
            Communications.Initialize(false, "C4.Tests");
            // The runtime's Communications service hands out its Runtime object, which is cast to
            // ICOM for CCCCom.
            IServices services = (IServices)Activator.GetObject(typeof(IServices), "ipc://ACE.IPC." + Runtime_.Id + "/Communications");
            Com_ = new CCCCom();
            // SetCCCReference answers true for the reference it was given. Connected is set
            // afterwards, so IsConnected reports true in the tests.
            Assert.IsTrue(Com_.SetCCCReference((ICOM)services.GetObjectRef("Runtime")));
            Com_.Connected = true;
            User_ = Com_;
        }

        [TestFixtureTearDown]
        public void StopRuntime()
        {
            // WaitForExit makes sure the process has ended before the communications layer is torn
            // down.
            Runtime_.Kill();
            Runtime_.WaitForExit();
            Communications.Destroy();
        }

        [Test]
        public void UserCallsReachTheRuntime()
        {
            Assert.IsTrue(User_.IsConnected());
            Assert.AreEqual(new[] { Caste }, User_.GetConfig());
            // SetValue answers with the value it stored, and GetValue then reads the same value
            // back.
            Assert.AreEqual("Vivid", User_.SetValue("Profile", "Vivid"));
            Assert.AreEqual("Vivid", User_.GetValue("Profile"));

            // The overloads differ in how much of the path they take: the caste only, the caste
            // and adapter, or the caste, adapter and aspect. The test mixes them to show that all
            // of them address the same CoreClock Control.
            string current = User_.GetCurrent(Caste, "CoreClock", "Control");
            Assert.AreEqual("50000", User_.GetDefault(Caste, Adapter, Aspect, "CoreClock", "Control"));
            // A requested value leaves current untouched until Apply, so the current read
            // beforehand still matches after the request.
            User_.SetRequested(Caste, Adapter, Aspect, "CoreClock", "Control", "61000");
            Assert.AreEqual("61000", User_.GetRequested(Caste, Adapter, "CoreClock", "Control"));
            Assert.AreEqual(current, User_.GetCurrent(Caste, Adapter, Aspect, "CoreClock", "Control"));
            // After a restorable Apply, the requested 61000 is what the adapter-level overload
            // reads as current.
            User_.Apply(C4ApplyType.Restorable);
            Assert.AreEqual("61000", User_.GetCurrent(Caste, Adapter, "CoreClock", "Control"));

            User_.SetRequested(Caste, "MemoryClock", "Control", "45000");
            // Cancel drops the pending 45000, so requested reads back as current. Revert is then
            // checked the same way, with the request made through the adapter overload.
            User_.Cancel();
            Assert.AreEqual(User_.GetCurrent(Caste, "MemoryClock", "Control"), User_.GetRequested(Caste, "MemoryClock", "Control"));
            User_.SetRequested(Caste, Adapter, "MemoryClock", "Control", "45000");
            User_.Revert();
            Assert.AreEqual(User_.GetCurrent(Caste, "MemoryClock", "Control"), User_.GetRequested(Caste, "MemoryClock", "Control"));
            // Factory returns CoreClock to 50000, the default that GetDefault reported above.
            User_.Factory();
            Assert.AreEqual("50000", User_.GetCurrent(Caste, "CoreClock", "Control"));

            XmlDocument fullData = new XmlDocument();
            // GetFullData nests caste, adapter, aspect, feature and property, with the adapter
            // instance written as caste.adapter. Current and default are attributes of the
            // property element.
            fullData.LoadXml(User_.GetFullData());
            XmlElement control = (XmlElement)fullData.SelectSingleNode("/ccaa/caste[@name='Graphics']/adapter[@instance='Graphics.Adapter0']"
                                                                         + "/aspect[@name='OverDrive3']/feature[@name='CoreClock']/property[@name='Control']");
            Assert.AreEqual("50000", control.GetAttribute("current"));
            Assert.AreEqual("50000", control.GetAttribute("default"));
            // Only the presence of a requested attribute on the DisplaysColour2 Desktop property
            // is checked, not its value.
            Assert.IsNotNull(fullData.SelectSingleNode("//aspect[@name='DisplaysColour2']/feature[@name='Desktop']/property/@requested"));
        }

        [Test]
        public void ConnectionPointsAreSharedAndDeliverEvents()
        {
            List<string> events = new List<string>();
            // Events may arrive on another thread, so the handler and Take lock the same list.
            RuntimeEventDelegate handler = data => { lock (events) events.Add(data); };
            CCCCom.C4ConnectionPoint aspect = Point(User_.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Changed, Caste, Adapter, Aspect));
            // Asking again with the same point type, event and path returns the very same object,
            // so a point is shared rather than created per call.
            Assert.AreSame(aspect, User_.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Changed, Caste, Adapter, Aspect));
            // One handler is subscribed to five points: Changed at the aspect, adapter and caste
            // levels, Updated at the caste level, and the LanguageChanged runtime event.
            CCCCom.C4ConnectionPoint[] points = {
                aspect,
                Point(User_.GetConnectionPoint(C4ConnectionPointType.Dispatch, C4ValueEventType.Changed, Caste, Adapter)),
                Point(User_.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Changed, Caste)),
                Point(User_.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Updated, Caste)),
                Point(User_.GetConnectionPoint(C4ConnectionPointType.Dispatch, C4RuntimeEventType.LanguageChanged)) };
            foreach (CCCCom.C4ConnectionPoint point in points)
            {
                point.HandleEvent += handler;
            }

            ChangeCoreClock();
            // A single core clock change yields three events, in the order aspect, adapter, caste.
            Assert.AreEqual(new[] { "EVENT_LEVEL_ASPECT:Graphics.Adapter0.OverDrive3", "EVENT_LEVEL_ADAPTER:Graphics.Adapter0", "EVENT_LEVEL_CAST:Graphics" }, Take(events));
            User_.Refresh();
            // Refresh yields one caste-level event and nothing at the adapter or aspect level.
            Assert.AreEqual(new[] { "EVENT_LEVEL_CAST:Graphics" }, Take(events));
            Com_.FireLanguageChanged("de-DE");
            // FireLanguageChanged passes the language name itself as the event data.
            Assert.AreEqual(new[] { "de-DE" }, Take(events));

            // the aspect's point was got twice: the first Destroy keeps it, the second unsubscribes it
            aspect.Destroy();
            ChangeCoreClock();
            Assert.Contains("EVENT_LEVEL_ASPECT:Graphics.Adapter0.OverDrive3", Take(events));
            aspect.Destroy();
            ChangeCoreClock();
            CollectionAssert.DoesNotContain(Take(events), "EVENT_LEVEL_ASPECT:Graphics.Adapter0.OverDrive3");
            // A third Destroy on the now destroyed point throws COMException carrying
            // HRESULT_CP_DESTROYED, and adding a handler to it throws as well.
            Assert.AreEqual((int)C4Errors.HRESULT_CP_DESTROYED, Assert.Throws<COMException>(aspect.Destroy).ErrorCode);
            Assert.Throws<COMException>(() => aspect.HandleEvent += handler);
            // Once a point is destroyed it is no longer shared, so asking for the same path gives
            // a new object.
            Assert.AreNotSame(aspect, User_.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Changed, Caste, Adapter, Aspect));
            CCCCom.C4ConnectionPoint dualLanguage = Point(User_.GetConnectionPoint(C4ConnectionPointType.Dual, C4RuntimeEventType.LanguageChanged));
            dualLanguage.HandleEvent += handler;
            // The loop starts at 1 to skip the aspect point, which is already destroyed.
            for (int ii = 1; ii < points.Length; ii++)
            {
                points[ii].Destroy();
            }
            // the dual point of the same runtime event keeps its handler when the dispatch point goes
            Com_.FireLanguageChanged("fr-FR");
            Assert.AreEqual(new[] { "fr-FR" }, Take(events));
            dualLanguage.Destroy();
            User_.Refresh();
            Com_.FireLanguageChanged("en-US");
            // With the dual language point gone too, every point holding the handler has been
            // destroyed, so neither Refresh nor a language change reaches it.
            Assert.IsEmpty(Take(events));
        }

        [Test]
        public void NullArgumentsThrowBeforeTheRuntimeIsAsked()
        {
            // This instance has never been given a runtime reference. A null name or value
            // therefore has to raise HRESULT_INVALID_ARGS from the argument check alone, while a
            // null reference raises ApplicationException instead.
            CCCCom com = new CCCCom();
            Assert.Throws<ApplicationException>(() => com.SetCCCReference(null));
            TestDelegate[] calls = {
                () => com.GetValue(null), () => com.SetValue("Profile", null),
                () => com.GetCurrent(Caste, null, "Control"), () => com.GetRequested(Caste, Adapter, null, "Control"),
                () => com.GetDefault(Caste, Adapter, Aspect, "CoreClock", null), () => com.SetRequested(null, "CoreClock", "Control", "1"),
                () => com.SetRequested(Caste, Adapter, "CoreClock", "Control", null), () => com.SetRequested(Caste, Adapter, null, "CoreClock", "Control", "1"),
                () => com.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Changed, null),
                () => com.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Updated, Caste, Adapter, null) };
            foreach (TestDelegate call in calls)
            {
                Assert.AreEqual((int)C4Errors.HRESULT_INVALID_ARGS, Assert.Throws<COMException>(call).ErrorCode);
            }
        }

        /// <summary>
        /// Casts to the concrete point type, which the tests use for AreSame, HandleEvent and
        /// Destroy.
        /// </summary>
        static CCCCom.C4ConnectionPoint Point(IC4ConnectionPoint point)
        {
            return (CCCCom.C4ConnectionPoint)point;
        }

        void ChangeCoreClock()
        {
            // Toggles CoreClock so that each call is a real change: at 60000 it goes to 50000, and
            // from any other value it goes to 60000. Apply then makes it current.
            int current = int.Parse(User_.GetCurrent(Caste, "CoreClock", "Control"));
            User_.SetRequested(Caste, Adapter, Aspect, "CoreClock", "Control", (current == 60000 ? 50000 : 60000).ToString());
            User_.Apply();
        }

        /// <summary>
        /// Copies and clears the list under one lock, so each assertion sees only the events raised
        /// since the previous Take.
        /// </summary>
        static string[] Take(List<string> events)
        {
            lock (events)
            {
                string[] taken = events.ToArray();
                events.Clear();
                return taken;
            }
        }
    }
}
