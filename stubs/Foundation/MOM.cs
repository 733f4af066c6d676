// Stand-in for the ACE MOM foundation contracts (PRIRETIA.ACE.MOM.Foundation) and the CLI
// foundation's manifest type: only the members the parts call.
using System;
using PRIRETIA.ACE.CLI.Foundation;

namespace PRIRETIA.ACE.MOM.Foundation
{
    /// <summary>What a CCC and the MOM CLI call on MOM.</summary>
    public interface IMOM
    {
        void Attach(int PID, ICCC ccc);
        void Detach(int PID);
        void HandleCLICommand(string[] command);
    }

    /// <summary>What the test tools call on MOM.</summary>
    public interface IMOMTest
    {
        void ReceiveTestMessage(string[] message);
    }

    /// <summary>What MOM calls on an attached CCC.</summary>
    public interface ICCC
    {
        bool Start(string componentName, string[] args);
        void Stop(string componentName);
        string[] Quiesce();
        void Exit();
        XManifest GetXManifest();
    }

    /// <summary>How MOM tells an attached CCC how its connection stands.</summary>
    public interface ICCCConnect
    {
        void AckConnection();
        void NormalConnection();
        void BadConnection();
    }
}

namespace PRIRETIA.ACE.CLI.Foundation
{
    /// <summary>The manifest a CCC hands out (type only).</summary>
    [Serializable]
    public class XManifest
    {
    }
}
