// Stand-in for the eRecovery Windows service and its resident agent, which are not part of this
// product: it serves ServiceInterface.Interface at ipc://ipcErServer/ServerObj and keeps a hidden
// window titled "eRecoveryAgent" that prints the window messages it receives.
// Start: mono eRecoveryService.exe [source folder of the recovery files]
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;

namespace eRecoveryService
{
    static class Program
    {
        /// <summary>The folder ExtractData copies from: the first argument, else HKLM Software\alririo\eRecovery SWCDSource.</summary>
        public static string Source;

        [STAThread]
        static void Main(string[] args)
        {
            Source = args.Length > 0 ? args[0] : ServerObj.ReadSetting("SWCDSource");
            ChannelServices.RegisterChannel(new IpcChannel("ipcErServer"), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(ServerObj), "ServerObj", WellKnownObjectMode.Singleton);

            AgentWindow agent = new AgentWindow();
            agent.CreateControl();
            IntPtr handle = agent.Handle;
            Log("serving ipc://ipcErServer/ServerObj, source " + Source + ", agent window ready");
            Application.Run();
        }

        public static void Log(string line)
        {
            Console.WriteLine(line);
            Console.Out.Flush();
        }
    }

    /// <summary>The agent's hidden window: prints each application message posted to it.</summary>
    class AgentWindow : Form
    {
        public AgentWindow()
        {
            Text = "eRecoveryAgent";
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg >= 0x0400)
                Program.Log("message " + m.Msg + " wParam " + m.WParam + " lParam " + m.LParam);
            base.WndProc(ref m);
        }
    }
}
