/*
 * Lets the user pick a text refiner and its parameter, preview the result on a raw text, and
 * produce the refiner as a string of the form name or name:parameter. Display parses such a string
 * back into the combo box and the parameter box. View, Edit and Create combine that with switching
 * the controls between read-only and editable. The refined output is recomputed through
 * TextRefiner.Refine when the refiner selection changes or the refresh button is clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelbeTro.Common.UI.Win;
using SelbeTro.WebDataExtract.TextRefine;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    public partial class DesignTextRefineCtrl : UserControl
    {
        public DesignTextRefineCtrl(): this(string.Empty)
        {
        }

        /// <summary>
        /// InitForm runs after the raw text is set, so any selection change raised while the
        /// refiner names are bound already works on that text.
        /// </summary>
        public DesignTextRefineCtrl(string raw)
        {
            InitializeComponent();
            this.txtRaw.Text = raw;
            this.InitForm();
        }

        public string TextRefinerString
        {
            get {
                // The two regex refiners yield null while no pattern is typed.
                if ((this.comboBox1.SelectedItem as string == TextRefiner.TxtRefiner_RegxMatch ||
                    this.comboBox1.SelectedItem as string == TextRefiner.TxtRefiner_RemoveRegx)
                    && string.IsNullOrEmpty(this.txtRefinerPara.Text))
                    return null;
                // Reached by every refiner other than the two regex ones, including Replace, so an
                // empty parameter yields the bare refiner name.
                if (string.IsNullOrEmpty(this.txtRefinerPara.Text))
                    return this.comboBox1.SelectedItem as string;
                // A regex match refiner with parameter \d+ yields its name followed by :\d+, which
                // Display splits back at the first colon.
                return this.comboBox1.SelectedItem as string + ":" + this.txtRefinerPara.Text;
            }
        }

        public string RefinedText
        {
            get { return this.txtRefined.Text; }
        }

        public void Reset()
        {
            this.txtRaw.Clear();
            this.txtRefined.Clear();
            this.comboBox1.SelectedIndex = 0;
            this.txtRefinerPara.Clear();
        }

        public void SetRawText(string raw)
        {
            this.txtRaw.Text = raw;
        }

        /// <summary>
        /// Unlike the selection handler, this shows any failure to the user instead of ignoring it.
        /// </summary>
        public void RefreshRefinedText()
        {
            try
            {
                this.txtRefined.Text = TextRefiner.Refine(this.comboBox1.SelectedItem as string,
                    this.txtRefinerPara.Text, this.txtRaw.Text);
            }
            catch (Exception ex)
            {
                UserMessage.ShowException("", ex);
            }
        }

        public string GetEntity()
        {
            return this.TextRefinerString;
        }

        public void SetAsReadonly()
        {
            this.txtRefinerPara.ReadOnly = true;
            this.comboBox1.Enabled = false;
            this.btnRefresh.Enabled = false;
        }

        public void SetAsReadWrite()
        {
            this.txtRefinerPara.ReadOnly = false;
            this.comboBox1.Enabled = true;
            this.btnRefresh.Enabled = true;
        }

        public void SetAsCreateNew()
        {
            this.SetAsReadWrite();
        }

        public void View(string refinestr)
        {
            this.Display(refinestr);
            this.SetAsReadonly();
        }

        public void Edit(string refinestr)
        {
            this.Display(refinestr);
            this.SetAsReadWrite();
        }

        /// <summary>
        /// Keeps the current refiner selection; only the texts are emptied before editing is
        /// enabled.
        /// </summary>
        public void Create()
        {
            this.txtRaw.Clear();
            this.txtRefined.Clear();
            this.txtRefinerPara.Clear();
            this.SetAsCreateNew();
        }

        public void Display(string refinestr)
        {
            if (refinestr == null)
            {
                this.Reset();
                return;
            }
            // A split limit of 2 keeps any later colons inside the parameter. A name that is not
            // in the list gives IndexOf -1, which leaves no refiner selected. A string that starts
            // with a colon takes the no-parameter path.
            if (refinestr.IndexOf(':') > 0)
            {
                string[] subs = refinestr.Split(new[] { ':' }, 2);
                this.comboBox1.SelectedIndex = this.comboBox1.Items.IndexOf(subs[0]);
                this.txtRefinerPara.Text = subs[1];
                return;
            }
            // A refiner without a parameter leaves no parameter from the one shown before.
            this.txtRefinerPara.Clear();
            this.comboBox1.SelectedIndex = this.comboBox1.Items.IndexOf(refinestr);
        }

        private void InitForm()
        {
            // Binding the names is what fills Items, and index 0 is selected only when at least
            // one refiner exists.
            this.comboBox1.DataSource = TextRefiner.GetAllRefinerNames();
            if (this.comboBox1.Items.Count > 0)
                this.comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// Refiners that take a parameter show the parameter box, and while it is empty they stop
        /// without refining, so the previous refined text stays. Other refiners hide the box and
        /// refine at once, still passing whatever text the hidden box holds. Exceptions are
        /// swallowed in both branches.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.comboBox1.SelectedItem as string)
            {
                case TextRefiner.TxtRefiner_RegxMatch:
                case TextRefiner.TxtRefiner_RemoveRegx:
                case TextRefiner.TxtRefiner_Replace:
                    this.txtRefinerPara.Visible = true;
                    if (string.IsNullOrEmpty(this.txtRefinerPara.Text))
                    {
                        return;
                    }
                    try
                    {
                        this.txtRefined.Text = TextRefiner.Refine(this.comboBox1.SelectedItem as string, this.txtRefinerPara.Text, this.txtRaw.Text);
                    }
                    catch { }
                    break;
                default:
                    this.txtRefinerPara.Visible = false;
                    try
                    {
                        this.txtRefined.Text = TextRefiner.Refine(this.comboBox1.SelectedItem as string, this.txtRefinerPara.Text, this.txtRaw.Text);
                    }
                    catch { }
                    break;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshRefinedText();
        }
    }
}
