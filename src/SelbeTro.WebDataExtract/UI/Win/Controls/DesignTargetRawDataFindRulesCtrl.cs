/*
 * A user control for editing a target find rule as text. The rule can be typed, cleared, built in
 * a design dialog, or generated from the element selected in a linked MarkableWebbrowserCtrl. The
 * text box holds the only state, and RuleChain parses it each time it is read. View locks editing,
 * while Edit and CreateNew unlock it. Display changes only the text, on the UI thread. The browser
 * may stay null until LinkToWebbrowser is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.Common.UI.Win;
using SelbeTro.WebDataExtract.Html;
using SelbeTro.WebDataExtract.Html.IE;
using SelbeTro.WebDataExtract.UI.Win.Dialogs;
using SelbeTro.WebDataExtract.UI.Win;

using csExWB;
using IfacesEnumsStructsClasses;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    public class DesignTargetRawDataFindRulesCtrl : UserControl
    {
        protected MarkableWebbrowserCtrl _webbrowser;

        private IContainer components;
        protected Label label1;
        protected Button btnAutoGenerate;
        protected Button btnDesign;
        protected TextBox txtRuleString;
        protected Button btnClear;

        public DesignTargetRawDataFindRulesCtrl()
            : this(null)
        { }

        public DesignTargetRawDataFindRulesCtrl(MarkableWebbrowserCtrl webbrowser)
        {
            _webbrowser = webbrowser;

            InitializeComponent();
        }

        public bool IsRuleStringReady
        {
            get { return !string.IsNullOrEmpty(txtRuleString.Text); }
        }

        public string RuleString
        {
            get { return txtRuleString.Text; }
            set { txtRuleString.Text = value; }
        }

        public TargetFindRuleChain RuleChain
        {
            get
            {
                // An empty box yields no chain instead of an empty one.
                if (string.IsNullOrEmpty(txtRuleString.Text))
                    return null;
                return TargetFindRuleBuilder.BuildRuleChain(txtRuleString.Text);
            }
        }

        protected bool HasRawNodeSelected
        {
            get
            {
                if (_webbrowser != null)
                {
                    // Without a linked browser, nothing counts as selected, so auto-generation
                    // shows an error.
                    return _webbrowser.HtmlSelector.HasElementSelected;
                }
                return false;
            }
        }

        public void LinkToWebbrowser(MarkableWebbrowserCtrl webbrowser)
        {
            _webbrowser = webbrowser;
        }

        public void View(TargetFindRuleChain rulechain)
        {
            // A null chain leaves both the text and the lock state unchanged.
            if (rulechain != null)
                View(rulechain.ToString());
        }

        public void View(string rulestring)
        {
            txtRuleString.Text = rulestring;
            SetAsReadonly();
        }

        public void Edit(string rulestring)
        {
            txtRuleString.Text = rulestring;
            SetAsReadWrite();
        }

        public void CreateNew()
        {
            txtRuleString.Clear();
            SetAsReadWrite();
        }

        private delegate void SafelySetRuleStringText(string text);

        public void SetAsReadonly()
        {
            txtRuleString.ReadOnly = true;
            btnAutoGenerate.Enabled = false;
            btnDesign.Enabled = false;
            btnClear.Enabled = false;
        }

        public void SetAsReadWrite()
        {
            txtRuleString.ReadOnly = false;
            btnAutoGenerate.Enabled = true;
            btnDesign.Enabled = true;
            btnClear.Enabled = true;
        }

        /// <summary>
        /// Unlocks editing but, unlike CreateNew, keeps the current text.
        /// </summary>
        public void SetAsCreateNew()
        {
            SetAsReadWrite();
        }

        public void Display(TargetFindRuleChain rulechain)
        {
            if (rulechain != null)
                Display(rulechain.ToString());
        }

        public void Display(string rulestring)
        {
            UpdateRuleStringText(rulestring);
        }

        private void UpdateRuleStringText(string text)
        {
            // Calls from other threads are marshalled with Invoke, which waits until the text has
            // been set.
            if (txtRuleString.InvokeRequired)
            {
                SafelySetRuleStringText d = new SafelySetRuleStringText(this.UpdateRuleStringText);
                txtRuleString.Invoke(d, new object[] { text });
            }
            else
            {
                txtRuleString.Text = text;
            }
        }

        protected void SetTitle(string title)
        {
            label1.Text = title;
        }

        private void btnDesign_Click(object sender, EventArgs e)
        {
            // Without a browser the dialog gets a null element and works only from the current
            // text.
            DesignTargetNodeFindRuleDialog dialog = new DesignTargetNodeFindRuleDialog(_webbrowser != null ? _webbrowser.HtmlSelector.SelectedElement : null, txtRuleString.Text);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The dialog starts from the current text and gives back the whole rule.
                txtRuleString.Text = dialog.RuleString;
            }
            // Disposed whether the dialog was accepted or cancelled.
            dialog.Dispose();
        }

        /// <summary>
        /// Starts at 1 and selects the generation method in btnAutoGenerate_Click, so each press
        /// can give a different rule form.
        /// </summary>
        protected int _algorithmcounter = 1;

        protected virtual void btnAutoGenerate_Click(object sender, EventArgs e)
        {
            if (HasRawNodeSelected)
            {
                // Checks go in this order: multiple of 3 with an id, multiple of 4 with a name,
                // even, else odd. Counter 1 gives an index path and 2 a counter path. 3 gives the
                // id form, or an index path if there is no id. 4 gives the name form, or a counter
                // path if there is no name. At 12 the id form takes precedence.
                if (_algorithmcounter % 3 == 0 && !string.IsNullOrEmpty(_webbrowser.HtmlSelector.SelectedElement.GetAttribute("id")))
                    txtRuleString.Text = _webbrowser.HtmlSelector.SelectedElement.TagName
                            + "[id:"
                            + _webbrowser.HtmlSelector.SelectedElement.GetAttribute("id")
                            + "]";
                else if (_algorithmcounter % 4 == 0 && !string.IsNullOrEmpty(_webbrowser.HtmlSelector.SelectedElement.GetAttribute("name")))
                    txtRuleString.Text = _webbrowser.HtmlSelector.SelectedElement.TagName
                            + "[name:"
                            + _webbrowser.HtmlSelector.SelectedElement.GetAttribute("name")
                            + "]";
                else if (_algorithmcounter % 2 == 0)
                    txtRuleString.Text = HtmlFindRuleBuilder.GenerateCounterPathString(_webbrowser.HtmlSelector.SelectedElement);
                else
                    txtRuleString.Text = HtmlFindRuleBuilder.GenerateIndexPathString(_webbrowser.HtmlSelector.SelectedElement);

                // Only advances after a rule is generated, so a press with nothing selected does
                // not skip a method.
                _algorithmcounter++;
            }
            else
            {
                UserMessage.ShowError(UserMessages.COMMON_MESSAGE2);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtRuleString.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only if it was created.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons are anchored bottom-right and the multiline text box stretches in all
        /// directions, so resizing the control enlarges only the text area.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            btnAutoGenerate = new Button();
            btnDesign = new Button();
            txtRuleString = new TextBox();
            btnClear = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(193, 13);
            label1.TabIndex = 8;
            label1.Text = "Find rules of the target raw data:";
            // 
            // btnAutoGenerate
            // 
            btnAutoGenerate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAutoGenerate.Location = new Point(309, 90);
            btnAutoGenerate.Name = "btnAutoGenerate";
            btnAutoGenerate.Size = new Size(99, 23);
            btnAutoGenerate.TabIndex = 7;
            btnAutoGenerate.Text = "Auto Generate";
            btnAutoGenerate.UseVisualStyleBackColor = true;
            btnAutoGenerate.Click += new EventHandler(btnAutoGenerate_Click);
            // 
            // btnDesign
            // 
            btnDesign.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnDesign.Location = new Point(414, 90);
            btnDesign.Name = "btnDesign";
            btnDesign.Size = new Size(75, 23);
            btnDesign.TabIndex = 6;
            btnDesign.Text = "Design...";
            btnDesign.UseVisualStyleBackColor = true;
            btnDesign.Click += new EventHandler(btnDesign_Click);
            // 
            // txtRuleString
            // 
            txtRuleString.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtRuleString.Location = new Point(2, 21);
            txtRuleString.Multiline = true;
            txtRuleString.Name = "txtRuleString";
            txtRuleString.ScrollBars = ScrollBars.Vertical;
            txtRuleString.Size = new Size(487, 63);
            txtRuleString.TabIndex = 5;
            // 
            // btnClear
            // 
            btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClear.Location = new Point(228, 91);
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(75, 23);
            btnClear.TabIndex = 10;
            btnClear.Text = "Clear";
            btnClear.UseVisualStyleBackColor = true;
            btnClear.Click += new EventHandler(btnClear_Click);
            // 
            // DesignTargetRawDataFindRulesCtrl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnClear);
            Controls.Add(label1);
            Controls.Add(btnAutoGenerate);
            Controls.Add(btnDesign);
            Controls.Add(txtRuleString);
            Name = "DesignTargetRawDataFindRulesCtrl";
            Size = new Size(493, 114);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
