// Stand-in for the ACE foundation's message log: writes to the console.
using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    public static class LogMessages
    {
        public static void Exception(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }

        public static void LogError(string message)
        {
            Console.Error.WriteLine(message);
        }

        public static void ReportErrorAndThrowException(string message)
        {
            LogError(message);
            throw new ApplicationException(message);
        }
    }
}
