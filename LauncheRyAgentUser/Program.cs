/*
 * Sends a custom control code to the Windows service eRecoveryService, choosing the code from the
 * command-line arguments, and reports failure only on the console.
 */
using System;
using System.ServiceProcess;

namespace LauncheRyAgentUser
{
    class Program
    {
        static int Main(string[] args)
        {
            int command = 0;
            if (args.Length == 0)
            {
                command = 188;
            }
            else
            {
                // The comparison ignores case, and any other first argument leaves the code at 0.
                if (args[0].ToLower().Equals("-s")) command = 187;
            }
            try
            {
                ServiceController sc = new ServiceController();
                sc.ServiceName = "eRecoveryService";
                sc.ExecuteCommand(command);
                sc.Close();
                sc.Dispose();
            }
            catch
            {
                Console.WriteLine("Send commend to service failed.");
            }
            // The exit code is 0 even when sending the command failed.
            return 0;
        }
    }
}
