using System;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// Starts the eRecovery module: eRecovery.exe [Screen [arguments]] opens the named screen
    /// (by default the password panel) in the main window "testERecovery". A panel is docked in
    /// the window; a dialog is shown over it and its DialogResult printed. Constructor parameters
    /// of type ServiceInterface.Interface get the eRecovery service, the others the arguments in
    /// order.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ChannelServices.RegisterChannel(new IpcClientChannel(), Environment.OSVersion.Platform == PlatformID.Win32NT);
            ServiceInterface.Interface server = (ServiceInterface.Interface)Activator.GetObject(typeof(ServiceInterface.Interface), "ipc://ipcErServer/ServerObj");

            Type screenType = typeof(Program).Assembly.GetType("eRecovery." + (args.Length > 0 ? args[0] : "eRecovery_UserCtl_Password"), true);
            Form window = new Form();
            window.Text = "testERecovery";
            window.ClientSize = new System.Drawing.Size(640, 480);
            window.Shown += delegate
            {
                object screen = Create(screenType, args, server);
                Form dialog = screen as Form;
                if (dialog == null)
                {
                    Control panel = (Control)screen;
                    panel.Dock = DockStyle.Fill;
                    window.Controls.Add(panel);
                    return;
                }
                Console.WriteLine(dialog.ShowDialog(window));
                window.Close();
            };
            Application.Run(window);
        }

        /// <summary>Builds the screen with the first constructor that takes the arguments given.</summary>
        private static object Create(Type screenType, string[] args, ServiceInterface.Interface server)
        {
            foreach (ConstructorInfo constructor in screenType.GetConstructors())
            {
                ParameterInfo[] parameters = constructor.GetParameters();
                object[] values = new object[parameters.Length];
                int next = 1;
                try
                {
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        Type type = parameters[i].ParameterType;
                        values[i] = type == typeof(ServiceInterface.Interface) ? server : Convert.ChangeType(args[next++], type);
                    }
                }
                catch (Exception)
                {
                    continue;
                }
                if (next == Math.Max(args.Length, 1))
                    return constructor.Invoke(values);
            }
            throw new ArgumentException("No constructor of " + screenType.Name + " takes these arguments.");
        }
    }
}
