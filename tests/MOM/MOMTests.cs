/*
 * Drives the MOM command tool, the MOMTest class and the frmCCCStub window against MOM processes
 * started per test, and checks the effects through those processes' output and the window's
 * controls. Start launches a process and gathers its lines in a StringBuilder that Has searches
 * under a lock. Until polls a condition while pumping window messages, so forms on the test thread
 * keep working. Every started process and opened form is recorded and torn down after each test,
 * together with the communications layer. The last two tests use CCCStub_Implementation directly,
 * with no MOM running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.MOM.CCCStub;
using PRIRETIA.ACE.MOM.CCCStub.Implementation;
using PRIRETIA.ACE.MOM.Test.Implementation;

namespace PRIRETIA.ACE.MOM.Tests
{
    /// <summary>MOM.Test.CMD, MOMTest and the MOM.CCCStub window against MOM stand-ins started as the README says.</summary>
    [TestFixture]
    public class MOMTests
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// These hold the processes and forms of the current test. TearDown empties both, so each
        /// test starts without leftover MOMs or windows.
        /// </summary>
        readonly List<Process> Started_ = new List<Process>();
        readonly List<Form> Forms_ = new List<Form>();

        [TearDown]
        public void TearDown()
        {
            // Disposing a form twice does no harm, so forms the test already closed or disposed
            // can stay in the list.
            foreach (Form form in Forms_)
            {
                form.Dispose();
            }
            Forms_.Clear();
            foreach (Process process in Started_)
            {
                // Only live processes are killed, but Close releases the Process object of every
                // one, whether it exited or not.
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit();
                }
                process.Close();
            }
            Started_.Clear();
            Communications.Destroy();
        }

        /// <summary>Starts bin/name bin/name.exe so that the process is named name; collects its output.</summary>
        StringBuilder Start(string name, string arguments)
        {
            StringBuilder output = new StringBuilder();
            // The executable path is quoted so that spaces in the directory keep it one argument,
            // and any further arguments follow after a space.
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Bin, name), "\"" + Path.Combine(Bin, name + ".exe") + "\" " + arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process process = Process.Start(info);
            // Lines arrive on another thread, so this handler and Has lock the same builder. The
            // handler is attached before BeginOutputReadLine, so no early line is missed.
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            Started_.Add(process);
            return output;
        }

        StringBuilder StartMOM()
        {
            StringBuilder output = Start("MOM", "");
            // A MOM is ready once a line containing " running" has appeared, and the tests wait
            // for this before sending commands.
            Until(() => Has(output, " running"));
            return output;
        }

        static bool Has(StringBuilder output, string text)
        {
            lock (output)
            {
                // The whole output so far is searched, so a line written before the call still
                // counts.
                return output.ToString().Contains(text);
            }
        }

        /// <summary>Pumps the window messages until the condition holds (fails after 10 s).</summary>
        static void Until(Func<bool> condition)
        {
            // DoEvents keeps the test thread's message loop turning, so a shown form updates and
            // handles its events while the condition is polled. The 20 ms sleep keeps the loop
            // from spinning.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.Less(DateTime.Now, end, "condition not reached");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs mono bin/MOM.Test.CMD.exe with the arguments; returns its exit code.</summary>
        static int Cmd(string arguments)
        {
            // The tool runs under mono. The wait is done in 20 ms slices with DoEvents between
            // them, so a form open on this thread keeps getting its messages while the tool runs.
            using (Process process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "MOM.Test.CMD.exe") + "\" " + arguments) { UseShellExecute = false }))
            {
                while (!process.WaitForExit(20))
                {
                    Application.DoEvents();
                }
                return process.ExitCode;
            }
        }

        frmCCCStub Open(string tag)
        {
            // The tag is the form's only argument, and it is shown in txtTag.
            frmCCCStub form = new frmCCCStub(new[] { tag });
            Forms_.Add(form);
            form.Show();
            return form;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // The search includes nested controls, and indexing [0] throws if no control has that
            // name.
            return (T)form.Controls.Find(name, true)[0];
        }

        static bool Logged(Form form, string line)
        {
            // listBox1 holds the window's log, and a line has to match an entry exactly.
            return Find<ListBox>(form, "listBox1").Items.Contains(line);
        }

        static Color Colour(Form form)
        {
            // The back colour of txtIsCCC0 shows the connection state the tests expect: red after
            // a failed attach, blue once attached, green after resume.
            return Find<TextBox>(form, "txtIsCCC0").BackColor;
        }

        /// <summary>
        /// The window runs inside this test process, so MOM reports it under this process's Id.
        /// </summary>
        static readonly string Pid = Process.GetCurrentProcess().Id.ToString();

        [Test]
        public void TestTACCCommandReachesMOM()
        {
            // The tool exits with 0 even with no MOM running, so only the MOM output shows that a
            // command arrived.
            Assert.AreEqual(0, Cmd("test start Display"), "without MOM the command ends quietly");
            StringBuilder mom = StartMOM();
            Assert.AreEqual(0, Cmd("test start Display"));
            Until(() => Has(mom, "ReceiveTestMessage test start Display"));
        }

        [Test]
        public void TestBroadcastReachesEveryMOM()
        {
            StringBuilder mom1 = StartMOM();
            StringBuilder mom2 = StartMOM();
            // The test Install form reaches both running MOMs as a CLI command and not as a test
            // message.
            Assert.AreEqual(0, Cmd("test Install"));
            Until(() => Has(mom1, "HandleCLICommand Install") && Has(mom2, "HandleCLICommand Install"));
            Assert.IsFalse(Has(mom1, "ReceiveTestMessage"), "the broadcast form is no test message");
        }

        [Test]
        public void TestMOMTestCallsReachMOM()
        {
            StringBuilder mom = StartMOM();
            MOMTest test = new MOMTest();
            // Each call below reaches MOM as a test message made of Test followed by the command
            // in lower case, as the list further down spells out.
            Assert.IsTrue(test.Connect());
            test.StartComponent("Display");
            test.StopComponent("Display");
            test.Shutdown();
            test.LogOff();
            test.FastUserSwitch();
            test.Resume();
            test.ReStart();
            test.Install();
            Assert.IsTrue(test.CLIConnect());
            test.SendCLICommand("Install");
            foreach (string message in new[] { "Test start Display", "Test stop Display", "Test shutdown", "Test logoff",
                "Test fastuserswitch", "Test resume", "Test restart", "Test install" })
            {
                // NewLine is appended so that a message cannot match a longer line that merely
                // begins with it.
                Until(() => Has(mom, "ReceiveTestMessage " + message + Environment.NewLine));
            }
            Until(() => Has(mom, "HandleCLICommand Install"));
        }

        [Test]
        public void TestWindowAttachesToMOM()
        {
            StringBuilder mom = StartMOM();
            frmCCCStub form = Open("tag1");
            // Blue marks a completed attach, and the text boxes are checked only after it.
            Until(() => Colour(form) == Color.Blue);
            Assert.AreEqual(Pid, Find<TextBox>(form, "txtPID").Text);
            Assert.AreEqual("True", Find<TextBox>(form, "txtIsCCC0").Text);
            Assert.AreEqual("tag1", Find<TextBox>(form, "txtTag").Text);
            Until(() => Logged(form, "Attached Successfully") && Logged(form, "-->Connection Acknowledged") && Has(mom, "Attach " + Pid));
        }

        [Test]
        public void TestWindowWithoutMOMAndSecondCopy()
        {
            frmCCCStub form = Open("x");
            // With no MOM the attach fails, the box turns red and the window stays open.
            Until(() => Logged(form, "Attach was Not Successfull"));
            Assert.AreEqual(Color.Red, Colour(form));
            Assert.AreEqual("True", Find<TextBox>(form, "txtIsCCC0").Text);
            Assert.IsTrue(form.Visible, "keeps running");
            form.Dispose();
            // The layer is destroyed between the two halves so the second window attaches afresh,
            // and TearDown destroys it once more.
            Communications.Destroy();

            // a copy named MOM.CCCStub already runs: this one is no CCC0 (yellow until MOM acknowledges)
            StringBuilder mom = StartMOM();
            // The first copy runs as its own process. Waiting until MOM logs its Attach under that
            // process's Id makes sure it is up before the second window opens.
            Start("MOM.CCCStub", "first");
            Until(() => Has(mom, "Attach " + Started_[Started_.Count - 1].Id));
            form = Open("second");
            Assert.AreEqual("False", Find<TextBox>(form, "txtIsCCC0").Text);
            Until(() => Colour(form) == Color.Blue);
        }

        [Test]
        public void TestCommandsFromMOM()
        {
            StringBuilder mom = StartMOM();
            frmCCCStub form = Open("t");
            Until(() => Colour(form) == Color.Blue);
            // The tool's exit code is not checked here. Each command is confirmed by the window's
            // log and by MOM's report of what the call returned.
            Cmd("start Display now");
            Until(() => Logged(form, "Display Started"));
            Until(() => Has(mom, "Start Display to " + Pid + " returned True"));
            Cmd("start runtime");
            Until(() => Logged(form, "runtime Started"));
            Cmd("stop Display");
            Until(() => Logged(form, "Display Stopped"));
            Until(() => Has(mom, "Stop Display to " + Pid + " returned"));

            // The third radio button for start component, quiesce and exit makes those calls
            // throw, and MOM reports each exception with its message. The shutdown command leads
            // to both a Quiesce and an Exit call.
            Find<RadioButton>(form, "rdbStartComponent3").Checked = true;
            Find<RadioButton>(form, "rdbQuiesce3").Checked = true;
            Find<RadioButton>(form, "rdbExit3").Checked = true;
            Cmd("start Display");
            Until(() => Has(mom, "Start Display to " + Pid + " threw ApplicationException: Start Component Exception"));
            Cmd("shutdown");
            Until(() => Has(mom, "Quiesce to " + Pid + " threw ApplicationException: Quiesce Exception")
                && Has(mom, "Exit to " + Pid + " threw ApplicationException: Exit Exception"));
        }

        [Test]
        public void TestConnectionStates()
        {
            StringBuilder mom = StartMOM();
            frmCCCStub form = Open("t");
            Until(() => Colour(form) == Color.Blue);
            // resume turns the box green. test Shutdown then disposes the window, and MOM logs its
            // Detach.
            Cmd("resume");
            Until(() => Colour(form) == Color.Green);
            Assert.AreEqual(0, Cmd("test Shutdown"));
            Until(() => form.IsDisposed && Has(mom, "Detach " + Pid));
        }

        [Test]
        public void TestExitButton()
        {
            StringBuilder mom = StartMOM();
            frmCCCStub form = Open("t");
            Until(() => Logged(form, "Attached Successfully"));
            // The log box is kept before the click so it can still be read after the form is
            // disposed.
            ListBox log = Find<ListBox>(form, "listBox1");
            Find<Button>(form, "button1").PerformClick();
            Until(() => form.IsDisposed && log.Items.Contains("Deteched Successfull"));
            Until(() => Has(mom, "Detach " + Pid));
        }

        [Test]
        public void TestSettingsPresetActions()
        {
            string[] names = { "StartRunTimeSetting", "StartComponentSetting", "StopComponentSetting", "QuiesceSetting", "ExitSetting" };
            string[] values = { "2", "3", "2", "3", "2" };
            // The window reads these values when it opens, and each value picks the numbered radio
            // button of its action. Attach has no value here and stays on its first button.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\PRIRETIA\ACE\Backup\Settings\MOM\CCCStub"))
            {
                try
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        key.SetValue(names[i], values[i]);
                    }
                    frmCCCStub form = Open("t");
                    foreach (string radio in new[] { "rdbAttach1", "rdbStartRuntime2", "rdbStartComponent3", "rdbStopComponent2", "rdbQuiesce3", "rdbExit2" })
                    {
                        Assert.IsTrue(Find<RadioButton>(form, radio).Checked, radio);
                    }
                }
                finally
                {
                    foreach (string name in names)
                    {
                        // Passing false makes DeleteValue ignore a value that was never written,
                        // so the cleanup also works when setting failed partway.
                        key.DeleteValue(name, false);
                    }
                }
            }
        }

        [Test]
        public void TestHealthyActionsAndQuiesce()
        {
            List<string> events = new List<string>();
            // true makes this instance a CCC0, and its Quiesce returns the components it started.
            // The other instance started nothing, and its Quiesce returns an empty list.
            CCCStub_Implementation ccc0 = new CCCStub_Implementation(true);
            CCCStub_Implementation other = new CCCStub_Implementation(false);
            ccc0.ReportCommunication += (s, t) => { lock (events) events.Add(t + ":" + s); };
            other.ReportCommunication += (s, t) => { lock (events) events.Add(t + ":" + s); };

            // Starting runtime is reported separately from the components. A is started twice and
            // B is stopped, so Quiesce lists A and C once each.
            Assert.IsTrue(ccc0.Start("runtime", new string[0]));
            Assert.IsTrue(ccc0.Start("A", null));
            Assert.IsTrue(ccc0.Start("B", null));
            Assert.IsTrue(ccc0.Start("A", null));
            Assert.IsTrue(ccc0.Start("C", null));
            ccc0.Stop("B");
            ccc0.Exit();
            Assert.IsTrue(events.Contains("StartRunTime:runtime Started") && events.Contains("Info:B Stopped") && events.Contains("Exit:--> Exit Command"));
            CollectionAssert.AreEqual(new[] { "A", "C" }, ccc0.Quiesce(), "listed once each, stopped ones gone");
            CollectionAssert.IsEmpty(ccc0.Quiesce(), "the list is cleared");
            CollectionAssert.IsEmpty(other.Quiesce());
            // The quiesce and exit reports are awaited through Until, under the same lock the
            // handlers take.
            Until(() => { lock (events) return events.Contains("Quiesce:I am Quiesced") && events.Contains("Exit:I am Exiting"); });
            // With no MOM running, attach and detach return false instead of throwing.
            Assert.IsFalse(ccc0.SendAttach(1), "no MOM");
            Assert.IsFalse(ccc0.SendDetach(1), "no MOM");
        }

        [Test]
        public void TestExceptionAndHaltActions()
        {
            CCCStub_Implementation ccc = new CCCStub_Implementation(true);
            // With every debug action set to Exception, each call throws ApplicationException with
            // its own message, given below as the dictionary keys.
            ccc.AttachDebugAction = ccc.StartRunTimeDebugAction = ccc.StartComponentDebugAction = DebugAction.Exception;
            ccc.StopComponentDebugAction = ccc.QuiesceDebugAction = ccc.ExitDebugAction = DebugAction.Exception;
            ccc.ReportCommunication += (s, t) => { };
            // ThreadStart serves only as a parameterless delegate here, and the values the
            // lambdas' calls return are discarded.
            Dictionary<string, ThreadStart> calls = new Dictionary<string, ThreadStart>
            {
                { "Attach Exception", () => ccc.SendAttach(1) },
                { "Start Run Time Exception", () => ccc.Start("RunTime", null) },
                { "Start Component Exception", () => ccc.Start("Display", null) },
                { "Stop Component Exception", () => ccc.Stop("Display") },
                { "Quiesce Exception", () => ccc.Quiesce() },
                { "Exit Exception", () => ccc.Exit() },
            };
            foreach (KeyValuePair<string, ThreadStart> call in calls)
            {
                Assert.AreEqual(call.Key, Assert.Throws<ApplicationException>(() => call.Value()).Message);
            }

            // Halt blocks the call (30 s); only its start is watched
            ccc.StopComponentDebugAction = DebugAction.Halt;
            // The thread is a background thread, so the blocked call cannot keep the test process
            // alive. Join(300) returning false shows it is still blocked after 300 ms.
            Thread halted = new Thread(() => ccc.Stop("Display")) { IsBackground = true };
            halted.Start();
            Assert.IsFalse(halted.Join(300));
        }
    }
}
