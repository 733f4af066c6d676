/*
 * Chooses between two console paths by the first two arguments. A call such as "test install" or
 * "TEST Shutdown" takes the broadcast path, which sends only the second word to each other running
 * process named MOM. Any other argument list goes unchanged to MOMTest.HandleTACCCommands.
 */
using System;
using PRIRETIA.ACE.MOM.Implementation;
using PRIRETIA.ACE.MOM.Test.Implementation;

namespace PRIRETIA.ACE.MOM.Test.CMD
{
    class Program
    {
        /// <param name="args">Console program takes the commands to run</param>
        static void Main(string[] args)
        {
            // Both words are required: "test" alone fails the length check and falls through to
            // HandleTACCCommands with the whole array.
            if (args.Length > 1
                && String.Compare(args[0], "test", StringComparison.InvariantCultureIgnoreCase) == 0
                && (String.Compare(args[1], "Install", StringComparison.InvariantCultureIgnoreCase) == 0
                || String.Compare(args[1], "Shutdown", StringComparison.InvariantCultureIgnoreCase) == 0))
            {
                MOMBroadcast broadcast = new MOMBroadcast();
                // For "test Install extra", only "Install" is sent and "extra" is dropped.
                broadcast.BroadcastMessageToAllMOM(new string[] { args[1] });
            }
            else
            {
                MOMTest momtest = new MOMTest();
                momtest.HandleTACCCommands(args);
            }
        }
    }
}
