using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Xunit;

namespace QuateVo.Tests
{
    /// <summary>
    /// Starts the ESQ server replacement on a free port with fresh data, and Word's part: the stand-in
    /// Application, ThisAddIn and its ribbon, in a work folder that stands for Word's current folder.
    /// </summary>
    public class AddInFixture : IDisposable
    {
        public const string IrisPassword = "iris-test";
        public readonly string Url;
        public readonly string WorkDir;
        public readonly string DownloadDir;
        public readonly Word.Application App = new Word.Application();
        public readonly ThisAddIn AddIn;
        public readonly MilaNixRibbon Ribbon;
        private readonly Process _server;

        public AddInFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            string temp = Path.Combine(Path.GetTempPath(), "quatevo-tests-" + Guid.NewGuid().ToString("N"));
            WorkDir = Path.Combine(temp, "work");
            DownloadDir = Path.Combine(temp, "profile", "downloads");
            Directory.CreateDirectory(WorkDir);
            Directory.CreateDirectory(DownloadDir);
            Environment.SetEnvironmentVariable("USERPROFILE", Path.Combine(temp, "profile"));
            Environment.SetEnvironmentVariable("userprofile", Path.Combine(temp, "profile"));
            Environment.CurrentDirectory = WorkDir;

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/SRB";

            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(root, "stubs/EsqServer/bin/Debug/net48/EsqServer.exe") + "\" --port " + port +
                " --data \"" + Path.Combine(temp, "esq") + "\" --iris-password " + IrisPassword);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            _server = Process.Start(start);
            string line;
            while ((line = _server.StandardOutput.ReadLine()) != null && !line.Contains("listening"))
            {
            }
            Assert.NotNull(line);

            AddIn = new ThisAddIn(App);
            AddIn.Startup();
            Ribbon = (MilaNixRibbon)AddIn.CreateRibbonExtensibilityObject();
        }

        /// <summary>
        /// Ribbon Setup as a user fills it in and presses Save (done once; later calls log alice in
        /// again through GetStaffGUID when another test changed the user).
        /// </summary>
        public void Connect()
        {
            if (!ThisAddIn.bSetup || HdxConnectionParams.HdxURL != Url)
            {
                HdxAddInConfig setupForm = new HdxAddInConfig();
                Field<TextBox>(setupForm, "txtURI").Text = Url;
                Field<TextBox>(setupForm, "txtUsername").Text = "alice";
                Field<TextBox>(setupForm, "txtPassword").Text = "alice-pw";
                Field<TextBox>(setupForm, "txtIRISPwd").Text = IrisPassword;
                Call(setupForm, "btnSave_Click", null, EventArgs.Empty);
                // Mono's ConfigurationManager.RefreshSection does nothing: drop its cached settings as .NET would.
                object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                configSystem.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(configSystem, null);
            }
            else if (HdxAddInConfig.UserName != "alice" || HdxAddInConfig.UserPassword != "alice-pw")
            {
                HdxAddInConfig.UserName = "alice";
                HdxAddInConfig.UserPassword = "alice-pw";
                Assert.True(HdxAddInConfig.GetStaffGUID());
            }
        }

        /// <summary>Rows of one ESQ table, through the add-in's own data bus.</summary>
        public Hashtable[] Query(string service, string where)
        {
            HdxDataBus2 databus = new HdxDataBus2();
            databus.SendQuery(service, "R", "where=" + where, "", null, false, 500);
            Assert.Null(databus.ErrorMsg);
            return databus.HdxRecordSet;
        }

        public string Download(string folder, string name)
        {
            WebClient webClient = new WebClient();
            webClient.Credentials = new NetworkCredential("iris", IrisPassword);
            return webClient.DownloadString(Url.Replace("/SRB", "/esb/ext/" + folder + "/") + name);
        }

        /// <summary>Opens a local document in the Word stand-in, as File Open would.</summary>
        public Word.Document OpenLocal(string name, string text)
        {
            File.WriteAllText(Path.Combine(WorkDir, name), text);
            object fileName = name;
            object missing = Type.Missing;
            return App.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException exp)
            {
                throw exp.InnerException;
            }
        }

        /// <summary>Picks the combo item whose text is the given text, raising SelectedIndexChanged.</summary>
        public static void Pick(ComboBox combo, string text)
        {
            object item = combo.Items.Cast<object>().First(i => i.ToString() == text);
            combo.SelectedItem = item;
        }

        /// <summary>Types text into a matter search box and presses Enter, as the forms expect. The text
        /// goes into the box's edit field (Mono's textbox_ctrl), so the list's selection stays as it was.</summary>
        public static void Search(object form, string text)
        {
            Field<TextBox>(Field<ComboBox>(form, "cbMatterList"), "textbox_ctrl").Text = text;
            Call(form, "cbMatterList_KeyUp", null, new KeyEventArgs(Keys.Return));
        }

        /// <summary>Closes a form as a user would: a list left dropped down is closed first (Mono keeps
        /// its popup grabbing input otherwise).</summary>
        public static void Close(Form form)
        {
            foreach (ComboBox combo in form.Controls.OfType<ComboBox>())
            {
                combo.DroppedDown = false;
            }
            form.Close();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
            if (!_server.HasExited)
            {
                _server.Kill();
            }
        }
    }

    [CollectionDefinition("AddIn")]
    public class AddInCollection : ICollectionFixture<AddInFixture>
    {
    }

    /// <summary>
    /// Answers the add-in's modal dialogs while a ribbon action runs: each form of a handled type is
    /// handed to its handler once it shows; every message box is recorded and answered No (OK where it has no No), and so is
    /// an exception that a form's event lets through, which Word would show in its own error box. After 30 s every
    /// form is closed, so no test is left waiting on a dialog.
    /// </summary>
    public class Dialogs
    {
        private readonly Dictionary<Type, Action<Form>> _handlers = new Dictionary<Type, Action<Form>>();
        private readonly List<Form> _seen = new List<Form>();
        public readonly List<string> Messages = new List<string>();

        private void Look(Stopwatch watch)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (watch.Elapsed.TotalSeconds > 30)
                {
                    Messages.Add("timed out on " + form.GetType().Name);
                    form.Close();
                }
                else if (form.Visible && !_seen.Contains(form))
                {
                    _seen.Add(form);
                    if (_handlers.ContainsKey(form.GetType()))
                    {
                        try
                        {
                            _handlers[form.GetType()](form);
                        }
                        catch (Exception exp)
                        {
                            Messages.Add(form.GetType().Name + " failed: " + exp.Message);
                            form.Close();
                        }
                    }
                    else if (form.GetType().Name.Contains("MessageBox"))
                    {
                        Messages.Add(form.Text + ": " + string.Join(" ", form.GetType()
                            .GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
                        form.DialogResult = DialogResult.No;
                    }
                }
            }
        }

        public Dialogs On<T>(Action<T> handler) where T : Form
        {
            _handlers[typeof(T)] = form => handler((T)form);
            return this;
        }

        public Dialogs Run(Action action)
        {
            // A background thread posts a look at the open forms to the UI thread ten times a second:
            // Mono stops a Forms timer once the modal loop it ticked in ends.
            Control ui = new Control();
            ui.CreateControl();
            Stopwatch watch = Stopwatch.StartNew();
            bool running = true;
            Thread poster = new Thread(() =>
            {
                while (running)
                {
                    Thread.Sleep(100);
                    ui.BeginInvoke((Action)(() => Look(watch)));
                }
            });
            poster.IsBackground = true;
            poster.Start();
            ThreadExceptionEventHandler unhandled = (sender, e) => Messages.Add("Unhandled: " + e.Exception.Message);
            Application.ThreadException += unhandled;
            try
            {
                action();
            }
            finally
            {
                Application.ThreadException -= unhandled;
                running = false;
                poster.Join();
                Application.DoEvents();
                ui.Dispose();
            }
            return this;
        }
    }
}
