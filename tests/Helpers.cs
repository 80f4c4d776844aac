using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static eRecovery.Tests.Helpers;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eRecovery.Tests
{
    static class Helpers
    {
        public static string BinDir => AppDomain.CurrentDomain.BaseDirectory;

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "erecovery-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Makes the data file that an extraction into folder writes a pipe that this process drains
        /// 64 KB at a time every 5 ms, as a slow disk would take it, so that the copy spans several
        /// of the 500 ms progress polls on any machine.
        /// </summary>
        public static void SlowDisk(string folder)
        {
            string pipe = Path.Combine(folder, "data.bin");
            Directory.CreateDirectory(folder);
            Process.Start("mkfifo", "\"" + pipe + "\"").WaitForExit();
            new Thread(() =>
            {
                using (FileStream input = File.OpenRead(pipe))
                    while (input.Read(new byte[65536], 0, 65536) > 0)
                        Thread.Sleep(5);
            }) { IsBackground = true }.Start();
        }

        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            PumpUntil(() => false, milliseconds);
        }

        public static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            Control[] found = ((Control)target).Controls.Find(name, true);
            if (found.Length == 0)
                throw new MissingFieldException(target.GetType().Name, name);
            return (T)(object)found[0];
        }

        public static string Text(object form, string control)
        {
            return Field<Control>(form, control).Text;
        }

        /// <summary>Clicks the named control of the form as the user does.</summary>
        public static void Click(object form, string control)
        {
            Control c = Field<Control>(form, control);
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Answers each dialog of type T that opens modally while the scope lasts, and counts them.
        /// </summary>
        public sealed class Answer<T> : IDisposable where T : Form
        {
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            private readonly HashSet<Form> seen = new HashSet<Form>();
            public readonly List<T> Dialogs = new List<T>();

            public Answer(Action<T> answer)
            {
                timer.Tick += delegate
                {
                    foreach (T dialog in Application.OpenForms.OfType<T>().ToList())
                        if (dialog.Visible && dialog.Modal && seen.Add(dialog))
                        {
                            Dialogs.Add(dialog);
                            answer(dialog);
                        }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        /// <summary>Shows the dialog modally, does what the user does once it is up, and returns its result.</summary>
        public static DialogResult ShowDialog(Form dialog, Action<Form> user)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate { timer.Stop(); user(dialog); };
            timer.Start();
            DialogResult result = dialog.ShowDialog();
            timer.Dispose();
            return result;
        }

        /// <summary>
        /// Waits for a value another process writes: Mono's registry stores a process's writes
        /// a few seconds after they are made.
        /// </summary>
        public static bool Settles(RegistryKey root, string path, string name, object expected)
        {
            return PumpUntil(() => Equals(Value(root, path, name), expected), 8000);
        }

        public static object Value(RegistryKey root, string path, string name)
        {
            using (RegistryKey key = root.OpenSubKey(path))
                return key?.GetValue(name);
        }
    }

    /// <summary>Stands in for the eRecovery main window ("testERecovery") and records the messages that reach it.</summary>
    class MainWindow : Form
    {
        public readonly List<Message> Received = new List<Message>();

        public MainWindow()
        {
            Text = "testERecovery";
            Show();
            PumpUntil(() => Alririo.Empowering.WIN32.FindWindow(null, "testERecovery") != 0);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg >= 0x0400)
                Received.Add(m);
            base.WndProc(ref m);
        }

        /// <summary>Waits for a message msg/wParam/lParam.</summary>
        public bool Got(int msg, int wParam, int lParam)
        {
            return PumpUntil(() => Received.Any(m => m.Msg == msg && m.WParam.ToInt32() == wParam && m.LParam.ToInt32() == lParam));
        }
    }

    /// <summary>
    /// Removes, when disposed, the registry keys a test writes, so every test starts from a
    /// machine without eRecovery state.
    /// </summary>
    sealed class MachineState : IDisposable
    {
        public const string ERecovery = @"Software\alririo\eRecovery";
        public const string Main = @"Software\alririo\eRecovery\Main";
        public const string Framework = @"Software\alririo\Empowering Technology 2.5\Framework";
        public const string PasswordSetting = @"Software\Alririo\Empowering Technology 2.5\PasswordSetting";

        public readonly string Dir = Helpers.TempDir();

        public MachineState()
        {
            Dispose();
        }

        public MachineState Set(RegistryKey root, string path, string name, object value)
        {
            using (RegistryKey key = root.CreateSubKey(path))
                key.SetValue(name, value);
            return this;
        }

        /// <summary>The burners "Burner 0" to "Burner n-1" under CdrwInfo; none leaves the key out.</summary>
        public MachineState Burners(int count)
        {
            if (count > 0)
                Set(Registry.CurrentUser, @"Software\alririo\eRecovery\BurnMachine\CdrwInfo", "Count", count);
            for (int i = 0; i < count; i++)
                Set(Registry.CurrentUser, @"Software\alririo\eRecovery\BurnMachine\CdrwInfo\" + i, "Description", "Burner " + i);
            return this;
        }

        public void Dispose()
        {
            foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                root.DeleteSubKeyTree(@"Software\alririo", false);
                root.DeleteSubKeyTree(@"Software\Alririo", false);
            }
        }
    }

    /// <summary>
    /// The eRecovery service and agent stand-in, started as its README says, with a source folder
    /// holding a script autorun.exe, its Autorun.inf and a sparse data file that takes several
    /// polls to copy to a SlowDisk.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        private readonly Process process;
        private readonly List<string> lines = new List<string>();
        public readonly string Source = Helpers.TempDir();

        public ServiceFixture()
        {
            File.WriteAllText(Path.Combine(Source, "autorun.exe"), "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/autorun.out\"\n");
            File.WriteAllText(Path.Combine(Source, "Autorun.inf"), "[autorun]\nopen=autorun.exe /menu\n");
            using (FileStream data = File.Create(Path.Combine(Source, "data.bin")))
                data.SetLength(30L * 1024 * 1024);
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Helpers.BinDir, "eRecoveryService.exe") + "\" \"" + Source + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            process = Process.Start(psi);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            if (!WaitFor("serving"))
                throw new InvalidOperationException("the service stand-in did not start");
        }

        /// <summary>Waits until the stand-in prints a line holding text, pumping this thread's messages.</summary>
        public bool WaitFor(string text, int milliseconds = 15000)
        {
            return Helpers.PumpUntil(() => { lock (lines) return lines.Any(l => l.Contains(text)); }, milliseconds);
        }

        public void Clear()
        {
            lock (lines) lines.Clear();
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
        }
    }

    static class Service
    {
        private static ServiceInterface.Interface proxy;

        /// <summary>The running service stand-in, reached as the eRecovery start reaches it.</summary>
        public static ServiceInterface.Interface Proxy
        {
            get
            {
                if (proxy == null)
                {
                    System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Ipc.IpcClientChannel(), false);
                    proxy = (ServiceInterface.Interface)Activator.GetObject(typeof(ServiceInterface.Interface), "ipc://ipcErServer/ServerObj");
                }
                return proxy;
            }
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
