/*
 * Test helpers: reading private fields by reflection, finding a free loopback port, pumping
 * messages while answering message boxes, and running the test server as a mono process whose
 * printed request lines are collected. Tests run one at a time because they share Game and Global
 * statics and the application's open forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace T3Kindoms.Tests
{
    static class Support
    {
        public static T Field<T>(object owner, string name)
        {
            // A wrong field name makes GetField return null, so the call throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and released before
            // return.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Runs start, then pumps messages until done holds or ten seconds pass. Every message box
        /// that opens meanwhile is answered OK and its text returned.
        /// </summary>
        public static List<string> Pump(Action start, Func<bool> done)
        {
            List<string> boxes = new List<string>();
            // A Forms timer ticks on the UI thread, also while a modal box runs its own loop, so
            // it can answer boxes opened inside start.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
            closer.Interval = 50;
            closer.Tick += (sender, e) =>
            {
                // Message boxes are found by the type name of their form, and their text read from
                // its private msgbox_text field.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    boxes.Add(Field<string>(box, "msgbox_text"));
                    // Setting DialogResult closes the modal box and returns control to whatever
                    // showed it.
                    box.DialogResult = DialogResult.OK;
                }
            };
            closer.Start();
            start();
            // The ten-second cap ends the wait even when done never holds.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            closer.Dispose();
            return boxes;
        }
    }

    /// <summary>
    /// Runs the stand-in game server from stubs/ on a free loopback port and keeps the lines it prints.
    /// </summary>
    sealed class GameServer : IDisposable
    {
        private readonly Process process;
        private readonly List<string> lines = new List<string>();
        public readonly string Url;

        public GameServer(params string[] ordersAndHeroes)
        {
            int port = Support.FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServer.exe");
            // The server gets the port first, then the orders count and the hero codes.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " " + string.Join(" ", ordersAndHeroes));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            // Waiting for the first printed line, the listening notice, ensures the listener is up
            // before a test sends; that line is not kept.
            process.StandardOutput.ReadLine();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    lock (lines)
                    {
                        lines.Add(line);
                    }
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>The requests the server printed so far, waiting briefly for the last one.</summary>
        public string[] Lines(int atLeast)
        {
            // Waits up to five seconds for atLeast lines, then returns whatever has arrived, so a
            // shorter array means fewer requests reached the server.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < end)
            {
                lock (lines)
                {
                    if (lines.Count >= atLeast)
                    {
                        return lines.ToArray();
                    }
                }
                Thread.Sleep(10);
            }
            lock (lines)
            {
                return lines.ToArray();
            }
        }

        public void Dispose()
        {
            // Killing the process frees its port; WaitForExit lets the next server start only
            // after this one is gone.
            process.Kill();
            process.WaitForExit();
        }
    }
}
