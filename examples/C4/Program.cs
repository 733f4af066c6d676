// Example: does the runtime's part (creates CCCCom, hands it the runtime "Runtime" as ICOM, sets
// Connected, fires a runtime event) and a COM client's part (IC4User calls, the full data, connection
// points with handlers, Apply so that a value event arrives, Destroy), printing what happens.
using System;
using System.Runtime.InteropServices;
using C4;
using PRIRETIA.ACE.LOG.Foundation;

namespace C4.Example
{
    static class Program
    {
        static int Main(string[] args)
        {
            // the runtime's part
            Communications.Initialize(false, "C4.Example");
            // A null result means no object published as "Runtime" was reached, so the program
            // stops with exit code 1 before creating anything.
            ICOM runtime = Communications.ConnectToObject("Runtime") as ICOM;
            if (runtime == null)
            {
                Console.WriteLine("No runtime found: start bin/CCC.EXE first");
                return 1;
            }
            // One CCCCom object plays both sides: through ICCCComRuntime as the runtime's end and
            // through IC4User as the client's end.
            CCCCom com = new CCCCom();
            ICCCComRuntime cccRuntime = com;
            // The runtime reference is handed over first, and only then is the object marked
            // Connected.
            cccRuntime.SetCCCReference(runtime);
            cccRuntime.Connected = true;

            // the COM client's part
            IC4User user = com;
            Console.WriteLine("IsConnected: {0}", user.IsConnected());
            // castes[0] is used as the caste name throughout, so GetConfig must return at least
            // one caste or the indexing below throws.
            string[] castes = user.GetConfig();
            Console.WriteLine("GetConfig: {0}", string.Join(", ", castes));
            Console.WriteLine("SetValue(Profile, Vivid): {0}; GetValue(Profile): {1}", user.SetValue("Profile", "Vivid"), user.GetValue("Profile"));
            // The three getters take paths of different length ahead of the property and field
            // names: the caste alone, then with the adapter, then with the adapter and the
            // OverDrive3 aspect.
            Console.WriteLine("CoreClock current {0} requested {1} default {2}", user.GetCurrent(castes[0], "CoreClock", "Control"),
                              user.GetRequested(castes[0], "Adapter0", "CoreClock", "Control"), user.GetDefault(castes[0], "Adapter0", "OverDrive3", "CoreClock", "Control"));

            // The cast to CCCCom.C4ConnectionPoint exposes HandleEvent. This point is scoped to
            // one aspect, the next to the whole caste, and the third to runtime events only.
            CCCCom.C4ConnectionPoint aspectPoint = (CCCCom.C4ConnectionPoint)user.GetConnectionPoint(C4ConnectionPointType.Dual, C4ValueEventType.Changed, castes[0], "Adapter0", "OverDrive3");
            aspectPoint.HandleEvent += data => Console.WriteLine("  value event: {0}", data);
            CCCCom.C4ConnectionPoint castePoint = (CCCCom.C4ConnectionPoint)user.GetConnectionPoint(C4ConnectionPointType.Dispatch, C4ValueEventType.Changed, castes[0]);
            castePoint.HandleEvent += data => Console.WriteLine("  value event: {0}", data);
            CCCCom.C4ConnectionPoint runtimePoint = (CCCCom.C4ConnectionPoint)user.GetConnectionPoint(C4ConnectionPointType.Dual, C4RuntimeEventType.RuntimeChanged);
            runtimePoint.HandleEvent += data => Console.WriteLine("  runtime event: {0}", data);

            // The printed line shows requested and current side by side. The value events handled
            // above are expected to appear during Apply, not here.
            user.SetRequested(castes[0], "Adapter0", "OverDrive3", "CoreClock", "Control", "60000");
            Console.WriteLine("SetRequested CoreClock 60000; requested {0}, current {1}; Apply:", user.GetRequested(castes[0], "CoreClock", "Control"), user.GetCurrent(castes[0], "CoreClock", "Control"));
            user.Apply();
            Console.WriteLine("after Apply CoreClock current {0}", user.GetCurrent(castes[0], "CoreClock", "Control"));
            Console.WriteLine("Factory:");
            user.Factory();
            Console.WriteLine("after Factory CoreClock current {0}", user.GetCurrent(castes[0], "CoreClock", "Control"));

            Console.WriteLine("GetFullData: {0}", user.GetFullData());

            Console.WriteLine("the runtime fires RuntimeChanged:");
            // Fired from the runtime side, this event reaches the handler attached to
            // runtimePoint.
            cccRuntime.FireRuntimeChanged("configuration reloaded");

            aspectPoint.Destroy();
            castePoint.Destroy();
            runtimePoint.Destroy();
            try
            {
                // A second Destroy on an already destroyed point throws a COMException. The
                // handler prints its message and its error code as eight hex digits.
                aspectPoint.Destroy();
            }
            catch (COMException exception)
            {
                Console.WriteLine("destroyed point: {0} (0x{1:X8})", exception.Message, exception.ErrorCode);
            }

            // Teardown runs in the reverse order of setup: the runtime side shuts down first, then
            // the communications opened at the start are destroyed.
            cccRuntime.ShutDown();
            Communications.Destroy();
            return 0;
        }
    }
}
