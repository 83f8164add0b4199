using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DalraLix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalraLix.Tests
{
    /// <summary>
    /// One Fleet Manager for all tests, started as ProgramMain starts it, on its own UI thread, in a
    /// fresh working folder. Its first start is answered as a user would: the database prompt gets
    /// Yes, then SQLite and Save.
    /// </summary>
    static class Fleet
    {
        internal static readonly string Dir = Path.Combine(Path.GetTempPath(), "fmtest-" + Guid.NewGuid().ToString("N"));
        static TopForm started;

        internal static TopForm Form
        {
            get
            {
                lock (Dir)
                    return started ?? (started = Start(true));
            }
        }

        /// <summary>Starts the Fleet Manager again after a test closed it, as a user would.</summary>
        internal static void Restart()
        {
            lock (Dir)
                started = Start(false);
        }

        static TopForm Start(bool firstStart)
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                ProgramMain.topForm = new TopForm();
                ProgramMain.topForm.Load += (s, e) => ready.Set();
                Application.Run(ProgramMain.topForm);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (firstStart)
            {
                Answer<Form>(f => f.DialogResult = DialogResult.Yes, "DBInfo");
                Answer<DBPrompt>(p => { Field<RadioButton>(p, "liteButton").Checked = true; Field<Button>(p, "okButton").PerformClick(); });
            }
            ready.WaitOne(30000);
            // The first tick, at start, starts the check-in listener; later refreshes are run by the tests.
            for (int i = 0; i < 200 && (ProgramMain.topForm.checkinServer == null || !ProgramMain.topForm.checkinServer.checkinServerListening); i++)
                Thread.Sleep(50);
            ProgramMain.topForm.Invoke(new Action(() => ProgramMain.topForm.heartbeatTimer.Enabled = false));
            return ProgramMain.topForm;
        }

        internal static void On(Action a) { Form.Invoke(a); }
        internal static T On<T>(Func<T> f) { return (T)Form.Invoke(f); }

        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o);
        }

        /// <summary>Waits for a modal dialog of type T and answers it on the UI thread.</summary>
        internal static void Answer<T>(Action<T> answer, string title = null) where T : Form
        {
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(50);
                T dialog = null;
                Action find = () => dialog = Application.OpenForms.Cast<Form>().OfType<T>().FirstOrDefault(f => f.Modal && (title == null || f.Text == title));
                if (ProgramMain.topForm == null || !ProgramMain.topForm.IsHandleCreated)
                    continue;
                ProgramMain.topForm.Invoke(find);
                if (dialog != null)
                {
                    ProgramMain.topForm.Invoke(new Action(() => answer(dialog)));
                    return;
                }
            }
            throw new TimeoutException("no " + typeof(T).Name + " dialog");
        }

        /// <summary>Starts an action that opens dialogs, answers them in turn, and waits for the action to end.</summary>
        internal static void WithDialogs(Action show, params Action[] answers)
        {
            var done = new ManualResetEvent(false);
            Exception failure = null;
            Form.BeginInvoke(new Action(() => { try { show(); } catch (Exception e) { failure = e; } finally { done.Set(); } }));
            foreach (Action a in answers)
                a();
            Assert.True(done.WaitOne(30000), "the action did not end");
            if (failure != null)
                throw new Exception("action failed", failure);
        }

        /// <summary>The check-in text as a cart sends it: base64 of DES (key and IV "changeme").</summary>
        internal static string Encrypt(string text, string key = "changeme")
        {
            byte[] k = Encoding.UTF8.GetBytes(key);
            using (var des = new DESCryptoServiceProvider())
            using (var enc = des.CreateEncryptor(k, k))
            {
                byte[] clear = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(clear, 0, clear.Length));
            }
        }

        internal static string Get(string url)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = null;
            request.KeepAlive = false;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        internal static void CheckIn(string text, int port = 1223)
        {
            Get("http://127.0.0.1:" + port + "/Checkin/" + Encrypt(text));
            // The listener answers before it reads the check-in, and is busy until it has.
            for (int i = 0; i < 100 && CheckinServer.checkin_listener_busy; i++)
                Thread.Sleep(20);
        }

        internal static string Cart(string name, int status, string user = "nurse", int capacity = 90, int cycles = 300, string start = "2024-01-01")
        {
            return "Cart&" + name + "&" + status + "&" + user + "&" + capacity + "&" + cycles + "&12.5&1.2&4:30&0&1.0&2.0&" + start + "&1 minute&30";
        }

        internal static CartInfo Checked(string name)
        {
            lock (CheckinServer.carts)
                return CheckinServer.carts.FirstOrDefault(c => c.cartName == name);
        }

        /// <summary>The refresh: one tick of TopForm's heartbeat timer. A tick skips the save while an
        /// earlier one still runs, so it first waits for that save to end.</summary>
        internal static void Refresh()
        {
            WaitForSave();
            var tick = typeof(TopForm).GetMethod("heartbeatTimer_Tick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            On(() => tick.Invoke(Form, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>Waits for the refresh's background save to the database to end.</summary>
        internal static void WaitForSave()
        {
            for (int i = 0; i < 200 && CartsCopy.bDBBusy; i++)
                Thread.Sleep(50);
        }

        internal static ListViewItem Row(string name)
        {
            return On(() => Form.listViewClass.listView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems.Count > 1 && i.SubItems[1].Text == name));
        }

    }

    /// <summary>Each test starts the Fleet Manager if needed and leaves no cart or wall unit behind.</summary>
    public abstract class FleetTest : IDisposable
    {
        internal readonly TopForm form = Fleet.Form;

        public virtual void Dispose()
        {
            lock (CheckinServer.carts)
                CheckinServer.carts.Clear();
            lock (CheckinServer.wallunits)
                CheckinServer.wallunits.Clear();
            Fleet.On(() => ProgramMain.topForm.cartsCopyClass.groupFilter = "");
        }
    }
}
