using System;
using System.Windows.Forms;
using System.Diagnostics;

using PRIRETIA.ACE.MOM.CCCStub.Implementation;

namespace PRIRETIA.ACE.MOM.CCCStub
{
    public partial class frmCCCStub : Form
    {
        /// <summary>
        /// Created only in the Load handler, so every radio handler and the ReportCommunication
        /// callback dereference it only after Load has run.
        /// </summary>
        private CCCStub_Implementation CCCStub_;
        /// <summary>
        /// Filled as a side effect of CheckIfCCC0 and later sent in both the attach and the detach
        /// messages.
        /// </summary>
        private int PID;
        /// <summary>
        /// Lets UpdateStatus hand itself to BeginInvoke when it is called off the UI thread.
        /// </summary>
        private delegate void StringParameterDelegate(string value);

        public frmCCCStub(string[] args)
        {
            InitializeComponent();

            // With no arguments the tag box stays empty; only the first argument is used, and any
            // further ones are ignored.
            if (args != null && args.Length > 0)
            {
                txtTag.Text = args[0];
            }
        }

        private void frmCCCStub_Load(object sender, EventArgs e)
        {
            // Must run before PID is read below, because CheckIfCCC0 is what assigns PID; until
            // then the field is still 0.
            bool isCCC0 = CheckIfCCC0();

            txtPID.Text = PID.ToString();
            txtIsCCC0.Text = isCCC0.ToString();

            // Green marks the first copy in the session and yellow a later copy; a failed attach
            // overrides either with red.
            if (isCCC0)
            {
                txtIsCCC0.BackColor = System.Drawing.Color.Green;
            }
            else
            {
                txtIsCCC0.BackColor = System.Drawing.Color.Yellow;
            }

            CCCStub_ = new CCCStub_Implementation(isCCC0);
            // Subscribed before SendAttach so that traffic raised during the attach already
            // reaches the log.
            CCCStub_.ReportCommunication += new CCCStub_Implementation.StringDelegate(CCCStub__ReportCommunication);

            // Runs after CCCStub_ exists because setting Checked raises CheckedChanged, whose
            // handlers write back into CCCStub_.
            UpdateSelection();

            // Reports the attach outcome only; the form keeps running on failure, and DoExit will
            // still try to detach.
            if (CCCStub_.SendAttach(PID))
            {
                UpdateStatus("Attached Successfully");
            }
            else
            {
                txtIsCCC0.BackColor = System.Drawing.Color.Red;
                UpdateStatus("Attach was Not Successfull");
            }
        }

        private void UpdateSelection()
        {
            // Each switch maps one action to its Healthy, Halt or Exception button; a value
            // outside these three leaves the designer default checked.
            switch (CCCStub_.AttachDebugAction)
            {
                case DebugAction.Healthy:
                    rdbAttach1.Checked = true;
                    break;
                case DebugAction.Halt:
                    rdbAttach2.Checked = true;
                    break;
                case DebugAction.Exception:
                    rdbAttach3.Checked = true;
                    break;
            }
            switch (CCCStub_.StartRunTimeDebugAction)
            {
                case DebugAction.Healthy:
                    rdbStartRunTime1.Checked = true;
                    break;
                case DebugAction.Halt:
                    rdbStartRuntime2.Checked = true;
                    break;
                case DebugAction.Exception:
                    rdbStartRuntime3.Checked = true;
                    break;
            }
            switch (CCCStub_.StartComponentDebugAction)
            {
                case DebugAction.Healthy:
                    rdbStartComponent1.Checked = true;
                    break;
                case DebugAction.Halt:
                    rdbStartComponent2.Checked = true;
                    break;
                case DebugAction.Exception:
                    rdbStartComponent3.Checked = true;
                    break;
            }
            switch (CCCStub_.StopComponentDebugAction)
            {
                case DebugAction.Healthy:
                    rdbStopComponent1.Checked = true;
                    break;
                case DebugAction.Halt:
                    rdbStopComponent2.Checked = true;
                    break;
                case DebugAction.Exception:
                    rdbStopComponent3.Checked = true;
                    break;
            }
            switch (CCCStub_.QuiesceDebugAction)
            {
                case DebugAction.Healthy:
                    rdbQuiesce1.Checked = true;
                    break;
                case DebugAction.Halt:
                    rdbQuiesce2.Checked = true;
                    break;
                case DebugAction.Exception:
                    rdbQuiesce3.Checked = true;
                    break;
            }
            switch (CCCStub_.ExitDebugAction)
            {
                case DebugAction.Healthy:
                    rdbExit1.Checked = true;
                    break;
                case DebugAction.Halt:
                    rdbExit2.Checked = true;
                    break;
                case DebugAction.Exception:
                    rdbExit3.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Logs every message, then reacts by event type: a bad connection closes the form through
        /// DoExit, an acknowledged connection turns the box blue, and a normal one turns it green.
        /// </summary>
        private void CCCStub__ReportCommunication(string s, EventType eventType)
        {
            UpdateStatus(s);

            if (eventType == EventType.BadConnection)
            {
                BeginInvoke(new MethodInvoker(DoExit));
            }
            else if (eventType == EventType.AckConnection)
            {
                txtIsCCC0.BackColor = System.Drawing.Color.Blue;
            }
            else if(eventType == EventType.NormalConnection)
            {
                txtIsCCC0.BackColor = System.Drawing.Color.Green;
            }
        }

        private void UpdateStatus(string value)
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so the message
            // appears in the list later rather than before this method returns.
            if (this.InvokeRequired)
            {
                BeginInvoke(new StringParameterDelegate(UpdateStatus), new object[] { value });
                return;
            }

            listBox1.Items.Add(value);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DoExit();
        }

        private void DoExit()
        {
            // Null when the form closes before Load has built the implementation, in which case no
            // detach is sent.
            if (CCCStub_ != null)
            {
                if (CCCStub_.SendDetach(PID))
                {
                    UpdateStatus("Deteched Successfull");
                }
                else
                {
                    UpdateStatus("Detache was Not Successfull");
                }
            }

            // Closes whether or not the detach succeeded.
            Close();
        }

        /// <summary>
        /// Returns false as soon as it finds another process named "MOM.CCCStub" in the same
        /// session as this one. Copies in other sessions and the current process itself are
        /// skipped, so with no such match it returns true. For example, one copy in session 1 plus
        /// this one in session 2 gives true.
        /// </summary>
        private bool CheckIfCCC0()
        {
            Process localProcess = Process.GetCurrentProcess();

            PID = localProcess.Id;

            Process[] localProcesses = Process.GetProcesses();

            foreach (Process p in localProcesses)
            {
                // The name is compared without regard to case. Because the own id is excluded, the
                // current process can never count as a rival.
                if (p.ProcessName.Equals("MOM.CCCStub", StringComparison.InvariantCultureIgnoreCase)
                    && p.Id != localProcess.Id)
                {
                    if (p.SessionId == localProcess.SessionId)
                    {
                        // Every Process object from GetProcesses is closed on each path, including
                        // this early return.
                        localProcess.Close();
                        p.Close();
                        return false;
                    }
                    else
                    {
                        p.Close();
                    }
                }
                else
                {
                    p.Close();
                }
            }

            localProcess.Close();

            return true;
        }

        #region UI's
        /// <summary>
        /// Each handler below writes one fixed action for its lifecycle step into CCCStub_, which
        /// reads that setting when the step occurs.
        /// </summary>
        private void rdbStartRunTime1_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StartRunTimeDebugAction = DebugAction.Healthy;
        }

        private void rdbStartRuntime2_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StartRunTimeDebugAction = DebugAction.Halt;
        }

        private void rdbStartRuntime3_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StartRunTimeDebugAction = DebugAction.Exception;
        }

        private void rdbStartComponent1_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StartComponentDebugAction = DebugAction.Healthy;
        }

        private void rdbStartComponent2_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StartComponentDebugAction = DebugAction.Halt;
        }

        private void rdbStartComponent3_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StartComponentDebugAction = DebugAction.Exception;
        }

        private void rdbStopComponent1_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StopComponentDebugAction = DebugAction.Healthy;
        }

        private void rdbStopComponent2_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StopComponentDebugAction = DebugAction.Halt;
        }

        private void rdbStopComponent3_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.StopComponentDebugAction = DebugAction.Exception;
        }

        private void rdbQuiesce1_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.QuiesceDebugAction = DebugAction.Healthy;
        }

        private void rdbQuiesce2_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.QuiesceDebugAction = DebugAction.Halt;
        }

        private void rdbQuiesce3_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.QuiesceDebugAction = DebugAction.Exception;
        }

        private void rdbExit3_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.ExitDebugAction = DebugAction.Exception;
        }

        private void rdbExit2_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.ExitDebugAction = DebugAction.Halt;
        }

        private void rdbExit1_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.ExitDebugAction = DebugAction.Healthy;
        }

        private void rdbAttach1_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.AttachDebugAction = DebugAction.Healthy;
        }

        private void rdbAttach2_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.AttachDebugAction = DebugAction.Halt;
        }

        private void rdbAttach3_CheckedChanged(object sender, EventArgs e)
        {
            CCCStub_.AttachDebugAction = DebugAction.Exception;
        }
        #endregion
    }
}
