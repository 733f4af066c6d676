/*
 * Runs the frmCCCStub window on an STA thread, passing it the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace PRIRETIA.ACE.MOM.CCCStub
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new frmCCCStub(args));
        }
    }
}
