using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelbeTro.Automation.Designer;
using SelbeTro.Common.UI.Win;

namespace SelbeTro.Automation.UI.Win.Forms
{
    /// <summary>
    /// Registers the action designers of an assembly: its designer controls are paired with the
    /// action types they design, registered now and written to the designers configuration.
    /// </summary>
    public class RegisterActionForm : Form
    {
        private readonly TextBox _assembly = new TextBox();
        private readonly ListBox _actions = new ListBox { Dock = DockStyle.Left, Width = 260 };
        private readonly CheckedListBox _pairs = new CheckedListBox { Dock = DockStyle.Fill, FormattingEnabled = true };

        public RegisterActionForm()
        {
            Text = "Register Actions";
            Size = new System.Drawing.Size(760, 420);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 34 };
            Button browse = new Button { Text = "Open..." };
            Button register = new Button { Text = "Register", Name = "btnRegister" };
            _assembly.SetBounds(8, 6, 460, 20);
            browse.SetBounds(474, 4, 80, 25);
            register.SetBounds(560, 4, 90, 25);
            browse.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Assemblies|*.dll;*.exe" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        LoadAssembly(dialog.FileName);
            };
            register.Click += (s, e) => RegisterChecked();
            _pairs.Format += (s, e) => { DesignerRegisterItem item = (DesignerRegisterItem)e.ListItem; e.Value = item.ActionType.Name + " <- " + item.DesignerType.Name; };
            top.Controls.AddRange(new Control[] { _assembly, browse, register });
            Controls.Add(_pairs);
            Controls.Add(_actions);
            Controls.Add(top);
        }

        public ListBox Actions { get { return _actions; } }
        public CheckedListBox Pairs { get { return _pairs; } }

        /// <summary>
        /// Lists the assembly's action types and its designers, each paired with the action it
        /// designs (all checked).
        /// </summary>
        public void LoadAssembly(string file)
        {
            _assembly.Text = file;
            _actions.Items.Clear();
            _pairs.Items.Clear();
            try
            {
                // Only concrete classes are considered, for actions and designers alike.
                Type[] types = Assembly.LoadFrom(file).GetTypes().Where(t => !t.IsAbstract && t.IsClass).ToArray();
                foreach (Type action in types.Where(t => typeof(IAction).IsAssignableFrom(t)))
                    _actions.Items.Add(action.FullName);
                // A designer must be a Control as well as an IActionDesigner, since it is hosted
                // in a panel.
                foreach (Type designer in types.Where(t => typeof(IActionDesigner).IsAssignableFrom(t) && typeof(Control).IsAssignableFrom(t)))
                {
                    // An instance is made only to read the action type it designs, then disposed.
                    // This needs a public parameterless constructor.
                    using (Control control = (Control)Activator.CreateInstance(designer))
                        _pairs.Items.Add(new DesignerRegisterItem(((IActionDesigner)control).ActionType, designer), true);
                }
            }
            catch (Exception ex)
            {
                UserMessage.ShowException("The assembly can't be read.", ex);
            }
        }

        public void RegisterChecked()
        {
            // Only the checked pairs are registered, both now and in the configuration.
            DesignerRegisterItem[] items = _pairs.CheckedItems.Cast<DesignerRegisterItem>().ToArray();
            DesignerRegister.Register(items);
            DesignerRegister.AppendToConfig(items);
        }
    }
}
