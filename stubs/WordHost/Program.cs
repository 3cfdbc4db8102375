// Stand-in for Word hosting the add-in: makes the Application, opens the document named on the
// command line, starts QuateVo's ThisAddIn, and shows its ribbon buttons over the active document.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            Word.Application app = new Word.Application();
            if (args.Length > 0)
            {
                object fileName = args[0];
                object missing = Type.Missing;
                try
                {
                    app.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Word", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            QuateVo.ThisAddIn addIn = new QuateVo.ThisAddIn(app);
            addIn.Startup();
            System.Windows.Forms.Application.Run(new HostForm(app, addIn.CreateRibbonExtensibilityObject()));
        }
    }

    /// <summary>A ribbon control as Word passes it to callbacks.</summary>
    class RibbonControl : IRibbonControl
    {
        private readonly string id;
        private readonly string tag;

        public RibbonControl(string id, string tag)
        {
            this.id = id;
            this.tag = tag;
        }

        public string Id { get { return id; } }
        public object Context { get { return null; } }
        public string Tag { get { return tag; } }
    }

    /// <summary>Word's window: one button per ribbon button, and the active document's text in a
    /// box whose caret/selection is Word's Selection. Also the IRibbonUI given to onLoad.</summary>
    class HostForm : Form, IRibbonUI
    {
        private static readonly XNamespace CustomUI = "http://schemas.microsoft.com/office/2009/07/customui";
        private readonly Word.Application app;
        private readonly IRibbonExtensibility ribbon;
        private readonly TextBox box = new TextBox();
        private readonly List<Button> buttons = new List<Button>();
        private readonly Dictionary<Button, string> getVisible = new Dictionary<Button, string>();

        public HostForm(Word.Application app, IRibbonExtensibility ribbon)
        {
            this.app = app;
            this.ribbon = ribbon;
            Size = new Size(900, 600);
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Both;
            box.Dock = DockStyle.Fill;
            box.HideSelection = false;
            Controls.Add(box);
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.AutoSize = true;
            Controls.Add(bar);
            FromDocument();
            // The add-in's forms (Template Fields, Generate) stay open beside the document: the box's
            // caret goes to Word's Selection when the user leaves it, and what they type comes back.
            box.Leave += (sender, e) => ToDocument();
            Timer refresh = new Timer();
            refresh.Interval = 300;
            refresh.Tick += (sender, e) =>
            {
                if (!box.Focused && app.ActiveDocument != null && (app.ActiveDocument.Text != box.Text || Text != app.ActiveDocument.Name + " - Word")) FromDocument();
            };
            refresh.Start();

            XElement root = XDocument.Parse(ribbon.GetCustomUI("Microsoft.Word.Document")).Root;
            string loadImage = (string)root.Attribute("loadImage");
            foreach (XElement element in root.Descendants(CustomUI + "button"))
            {
                Button button = new Button();
                string id = (string)element.Attribute("id");
                string tag = (string)element.Attribute("tag");
                string onAction = (string)element.Attribute("onAction");
                button.Text = (string)element.Attribute("label");
                button.AutoSize = true;
                button.TextImageRelation = TextImageRelation.ImageAboveText;
                string image = (string)element.Attribute("image");
                if (loadImage != null && image != null)
                {
                    Bitmap bitmap = Call(loadImage, image) as Bitmap;
                    if (bitmap != null) button.Image = new Bitmap(bitmap, 32, 32);
                }
                if (element.Attribute("getVisible") != null) getVisible[button] = (string)element.Attribute("getVisible");
                button.Tag = new RibbonControl(id, tag);
                button.Click += (sender, e) => Action(onAction, button.Tag);
                buttons.Add(button);
                bar.Controls.Add(button);
            }
            string onLoad = (string)root.Attribute("onLoad");
            if (onLoad != null) Action(onLoad, this);
            else UpdateVisibility();
        }

        /// <summary>Calls a callback that may work on the document, syncing the box around it.</summary>
        private void Action(string method, object argument)
        {
            if (method == null) return;
            ToDocument();
            Call(method, argument);
            RefreshSettings();
            FromDocument();
            UpdateVisibility();
        }

        /// <summary>Mono's ConfigurationManager.RefreshSection does nothing, so settings that Setup saved
        /// would not be read until the next start: drop Mono's cached configuration as .NET would.</summary>
        private static void RefreshSettings()
        {
            FieldInfo system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object configSystem = system == null ? null : system.GetValue(null);
            FieldInfo cfg = configSystem == null ? null : configSystem.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic);
            if (cfg != null) cfg.SetValue(configSystem, null);
        }

        /// <summary>Calls a public instance method of the ribbon by name; shows what it throws.</summary>
        private object Call(string method, object argument)
        {
            try
            {
                MethodInfo info = ribbon.GetType().GetMethod(method);
                if (info == null) throw new MissingMethodException(ribbon.GetType().Name, method);
                return info.Invoke(ribbon, new object[] { argument });
            }
            catch (Exception e)
            {
                Exception shown = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                MessageBox.Show(shown.ToString(), "Word", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private void UpdateVisibility()
        {
            foreach (Button button in buttons)
            {
                string method;
                if (getVisible.TryGetValue(button, out method)) button.Visible = Call(method, button.Tag) as bool? ?? false;
            }
        }

        /// <summary>Box text and caret/selection into the active document and Word's Selection.</summary>
        private void ToDocument()
        {
            Word.Document document = app.ActiveDocument;
            if (document == null) return;
            document.Text = box.Text;
            app.Selection.Start = box.SelectionStart;
            app.Selection.End = box.SelectionStart + box.SelectionLength;
        }

        /// <summary>The active document's text, selection and name into the box and the title.</summary>
        private void FromDocument()
        {
            Word.Document document = app.ActiveDocument;
            box.ReadOnly = document == null;
            box.Text = document == null ? "" : document.Text;
            Text = document == null ? "Word" : document.Name + " - Word";
            if (document == null) return;
            int start = Math.Max(0, Math.Min(app.Selection.Start, box.TextLength));
            int end = Math.Max(start, Math.Min(app.Selection.End, box.TextLength));
            box.Select(start, end - start);
        }

        void IRibbonUI.Invalidate()
        {
            UpdateVisibility();
        }

        void IRibbonUI.InvalidateControl(string ControlID)
        {
            UpdateVisibility();
        }
    }
}
