using System;

using PRIRETIA.ACE.MOM.Foundation;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.LOG.Foundation.Implementation.Private;
using System.Diagnostics;

namespace PRIRETIA.ACE.MOM.Implementation
{
    /// <summary>
    /// This class is used to broadcast the message received from
    /// the lower layers to all the MOMs registered on the specific machine.
    /// </summary>
    public sealed class MOMBroadcast
    {
        
        /// <summary>
        /// This variable holds the name of the MOM process running on this machine
        /// </summary>
        readonly string MOMProcessName = "MOM";

        /// <summary>
        /// This function is used to broadcast the messages received from the lower layers
        /// to all the MOM registered on this particular machine
        /// </summary>
        /// <param name="message"></param>
        public void BroadcastMessageToAllMOM(string[] message)
        {
            //iterate through the processes on this machine and send the messages to all
            // MOM running on the specific machine
            Process CurrentProcess = Process.GetCurrentProcess();

            foreach (Process proc in Process.GetProcesses())
            {
                // Send the messages to just the MOMS and all except to the MOM which is sending the messages
                if (proc.Id != CurrentProcess.Id &&
                    proc.ProcessName.Equals(MOMProcessName, StringComparison.InvariantCultureIgnoreCase))
                {
                    //Connect to the MOM objects registered on this machine
                    IMOM mom = ConnectMOMObject(proc.Id) as IMOM;
                    //Send the messages.
                    if (mom != null)
                    {
                        mom.HandleCLICommand(message);
                    }
                }
                proc.Dispose();
            }
            CurrentProcess.Dispose();
        }

        /// <summary>
        /// This function is used to connect to the MOM remote object registered
        /// with the IPC port of the given process.
        /// </summary>
        /// <param name="PID"></param>
        /// <returns>IMBRO</returns>
        private IMBRO ConnectMOMObject(int PID)
        {
            String uri = "ipc://ACE.IPC." + PID + "/Communications";

            IServices theService = (IServices)Activator.GetObject(
                                    typeof(Services),
                                    uri);
            // get and return a reference to the MOM object of that process
            return theService.GetObjectRef("MOM");
        }
    }
}
