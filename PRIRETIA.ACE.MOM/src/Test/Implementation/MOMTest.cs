using System;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.MOM.Foundation;
using System.Diagnostics.CodeAnalysis;

namespace PRIRETIA.ACE.MOM.Test.Implementation
{
    /// <summary>
    /// Sends test commands to the MOM process.
    /// </summary>
    public sealed class MOMTest : MBRO
    {

        private static readonly string MOM_Implementation_Name = "MOM";
        private static readonly string MOM_Test_Name = "MOM.Test";

        private IMOMTest TestMOM;

        private IMOM CLIMOM; // variable for CLI commands as opposed to TACC commands

        public MOMTest()
        {
            //Ensure the directory is set to the assembly location
            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            // we need to initialize our service so it starts listening when objects are published
            Communications.Initialize(false, MOM_Test_Name);
            // we don't need to register anything, since we are just hooking on other services
        }

        public bool Connect()
        {
            try
            {// try to connect
                TestMOM = Communications.ConnectToObject(MOM_Implementation_Name) as IMOMTest;
            }
            catch
            {
                // nothing we can do here but drop the object of an earlier connection
                TestMOM = null;
            }
            // return whether a valid, actionable object was obtained
            return TestMOM != null;
        }
        
        // Connect function for CLI commands as well.
        public bool CLIConnect()
        {
            try
            {// try to connect
                CLIMOM = Communications.ConnectToObject(MOM_Implementation_Name) as IMOM;
            }
            catch
            {
                // nothing we can do here but drop the object of an earlier connection
                CLIMOM = null;
            }
            // return whether a valid, actionable object was obtained
            return CLIMOM != null;
        }

        public void StartComponent(string component)
        {
            string[] parameters = { "Test", "start", component };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void StopComponent(string component)
        {
            string[] parameters = { "Test", "stop", component };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void Shutdown()
        {
            string[] parameters = { "Test", "shutdown" };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void LogOff()
        {
            string[] parameters = { "Test", "logoff" };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void FastUserSwitch()
        {
            string[] parameters = { "Test", "fastuserswitch" };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void Resume()
        {
            string[] parameters = { "Test", "resume" };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void ReStart()
        {
            string[] parameters = { "Test", "restart" };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void Install()
        {
            string[] parameters = { "Test", "install" };
            TestMOM.ReceiveTestMessage(parameters);
        }

        public void HandleTACCCommands(string[] command)
        {
            if (Connect())
            {
                TestMOM.ReceiveTestMessage(command);
            }
        }

        // function to support the CLI commands as well.
        public void SendCLICommand(string command)
        {
            string[] command_array = { command };
            CLIMOM.HandleCLICommand(command_array);
        }  

    }
}
