// Stand-in for the MOM monitor process: publishes itself as "MOM", keeps the attached CCCs, forwards
// test messages to them and prints every call it gets and what each forwarded call returned or threw.
using System;
using System.Collections.Generic;
using System.Threading;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.MOM.Foundation;

namespace PRIRETIA.ACE.MOM.Stub
{
    public sealed class MOM : MBRO, IMOM, IMOMTest
    {
        readonly Dictionary<int, ICCC> CCCs_ = new Dictionary<int, ICCC>();

        static void Main()
        {
            Communications.Initialize(false, "MOM");
            Communications.PublishObject(new MOM(), "MOM");
            Console.WriteLine("MOM " + System.Diagnostics.Process.GetCurrentProcess().Id + " running");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Attach(int PID, ICCC ccc)
        {
            Console.WriteLine("Attach " + PID);
            lock (CCCs_)
            {
                CCCs_[PID] = ccc;
            }
            // acknowledged once the attach call has returned to the CCC
            ThreadPool.QueueUserWorkItem(delegate { Forward(PID, "AckConnection", () => { ((ICCCConnect)ccc).AckConnection(); return null; }); });
        }

        public void Detach(int PID)
        {
            Console.WriteLine("Detach " + PID);
            lock (CCCs_)
            {
                CCCs_.Remove(PID);
            }
        }

        public void HandleCLICommand(string[] command)
        {
            Console.WriteLine("HandleCLICommand " + string.Join(" ", command));
            if (command.Length > 0 && command[0].Equals("Shutdown", StringComparison.InvariantCultureIgnoreCase))
            {
                ForwardToAll("BadConnection", ccc => { ((ICCCConnect)ccc).BadConnection(); return null; });
            }
        }

        public void ReceiveTestMessage(string[] message)
        {
            Console.WriteLine("ReceiveTestMessage " + string.Join(" ", message));
            int i = message.Length > 0 && message[0].Equals("Test", StringComparison.InvariantCultureIgnoreCase) ? 1 : 0;
            string command = message.Length > i ? message[i].ToLowerInvariant() : "";
            string component = message.Length > i + 1 ? message[i + 1] : null;
            if (command == "start" && component != null)
            {
                string[] rest = new string[message.Length - i - 2];
                Array.Copy(message, i + 2, rest, 0, rest.Length);
                ForwardToAll("Start " + component, ccc => ccc.Start(component, rest));
            }
            else if (command == "stop" && component != null)
            {
                ForwardToAll("Stop " + component, ccc => { ccc.Stop(component); return null; });
            }
            else if (command == "shutdown")
            {
                ForwardToAll("Quiesce", ccc => ccc.Quiesce());
                ForwardToAll("Exit", ccc => { ccc.Exit(); return null; });
            }
            else if (command == "resume")
            {
                ForwardToAll("NormalConnection", ccc => { ((ICCCConnect)ccc).NormalConnection(); return null; });
            }
        }

        void ForwardToAll(string call, Func<ICCC, object> send)
        {
            KeyValuePair<int, ICCC>[] cccs;
            lock (CCCs_)
            {
                cccs = new List<KeyValuePair<int, ICCC>>(CCCs_).ToArray();
            }
            foreach (KeyValuePair<int, ICCC> ccc in cccs)
            {
                Forward(ccc.Key, call, () => send(ccc.Value));
            }
        }

        static void Forward(int PID, string call, Func<object> send)
        {
            try
            {
                object result = send();
                string[] list = result as string[];
                Console.WriteLine(call + " to " + PID + " returned " + (list != null ? "[" + string.Join(", ", list) + "]" : Convert.ToString(result)));
            }
            catch (Exception e)
            {
                Console.WriteLine(call + " to " + PID + " threw " + e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
