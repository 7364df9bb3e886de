using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    /// <summary>
    /// Base of the designers whose action is made from a few values: one labelled editor a
    /// value, shown from an action and read back into a new one.
    /// </summary>
    public abstract class FieldsActionDesignerCtrl : UserControl, IActionDesigner
    {
        private readonly Dictionary<string, Control> _fields = new Dictionary<string, Control>();
        private int _top = 3;

        protected Control AddField(string name, Control editor)
        {
            editor.Name = name;
            LabeledRowLayout.AddRow(this, ref _top, new Label { Text = name + ":" }, editor, 110);
            _fields[name] = editor;
            return editor;
        }

        protected string Text(string name)
        {
            return _fields[name].Text.Trim();
        }

        protected void SetText(string name, string text)
        {
            _fields[name].Text = text ?? string.Empty;
        }

        public abstract Type ActionType { get; }

        /// <summary>
        /// The names of the fields that must not be empty.
        /// </summary>
        protected abstract string[] RequiredFields { get; }

        protected abstract void Display(IAction action);

        public abstract IAction GetDesignedAction();

        public bool IsCompleted
        {
            get { return Array.TrueForAll(RequiredFields, f => Text(f).Length > 0); }
        }

        public void LinkHelper(object helper)
        {
            // do nothing.
        }

        public void Create()
        {
            foreach (Control field in _fields.Values)
            {
                if (field is CheckBox)
                    ((CheckBox)field).Checked = true;
                else
                    field.Text = string.Empty;
                field.Enabled = true;
            }
        }

        public void View(IAction action)
        {
            Display(action);
            foreach (Control field in _fields.Values)
                field.Enabled = false;
        }

        public void Edit(IAction action)
        {
            Display(action);
            foreach (Control field in _fields.Values)
                field.Enabled = true;
        }
    }
}
