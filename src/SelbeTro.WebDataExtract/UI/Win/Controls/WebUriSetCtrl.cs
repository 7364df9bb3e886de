/*
 * A Windows Forms user control for viewing, editing or creating one of four kinds of URL set. The
 * combo box lists type strings from UriSetBuilder, and its selection decides which of four
 * overlapping panels is shown and which branch GetUriSet builds from. Display copies an existing
 * set into the matching panel and selects its type, while GetUriSet validates the visible panel's
 * fields and builds a fresh set from them. View, Edit and CreateNew each pair filling or clearing
 * the fields with an enabled-state mode. Bad input surfaces as EntityCheckFailedException carrying
 * a field name and a message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SelbeTro.Common.Extension;
using SelbeTro.Common.Entity;
using SelbeTro.WebDataExtract.UriSet;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    /// <summary>
    /// WebUriSetCtrl 用于初始化URL列表，目前有四种类型的URL列表，供选用：
    /// 1. 固定单个URL 
    /// 2. 表达式类的连续URL 【例如分页的列表】
    /// 3. URL列表的形式
    /// 4. 参数值列表的形式
    /// </summary>
    public class WebUriSetCtrl : UserControl
    {
        public WebUriSetCtrl()
        {
            InitializeComponent();
            // The combo items are whatever strings GetAllSupportedTypes returns. Display and
            // GetUriSet match them against each set class's TYPE constant, so a type missing from
            // this list gets IndexOf = -1 in Display.
            this.cmbURLGenTypes.DataSource = UriSetBuilder.GetAllSupportedTypes();
            // Guards an empty type list, where setting SelectedIndex to 0 would be out of range.
            if (this.cmbURLGenTypes.Items.Count > 0)
                this.cmbURLGenTypes.SelectedIndex = 0;
        }

        public void View(IUriSet uriset)
        {
            Display(uriset);
            SetAsReadOnly();
        }

        public void Edit(IUriSet uriset)
        {
            Display(uriset);
            SetAsReadWrite();
        }

        public void CreateNew()
        {
            ClearDisplay();
            SetAsCreateNew();
        }

        /// <summary>
        /// Reads only the fields of the currently selected type and returns a new object on each
        /// call, never the one passed to Display. A null or unrecognised selection falls through to
        /// the default branch and builds a DefaultUriSet.
        /// </summary>
        public IUriSet GetUriSet()
        {
            switch (cmbURLGenTypes.SelectedItem as string)
            {
                case IntRangeUriSet.TYPE:
                    {
                        if (string.IsNullOrEmpty(txtIntRangeURLExpr.Text))
                            throw new EntityCheckFailedException("表达式","不能为空");

                        // The three numbers are checked by the shared string extension before
                        // int.Parse, so Parse below only sees text that passed this check.
                        if (!txtIntRangeStart.Text.IsPositiveInteger() ||
                            !txtIntRangeEnd.Text.IsPositiveInteger() ||
                            !txtIntRangeStep.Text.IsPositiveInteger())
                            throw new EntityCheckFailedException("起始，终止，步长",
                                "必须为正整型(>=1)");

                        int start = int.Parse(txtIntRangeStart.Text);
                        int end = int.Parse(txtIntRangeEnd.Text);
                        int step = int.Parse(txtIntRangeStep.Text);

                        // Start equal to end is accepted (start 3, end 3, step 1 passes), but
                        // start 5 with end 3 is rejected here.
                        if ((start > end) || (step<0))
                            throw new EntityCheckFailedException("起始，终止，步长", 
                                "起始大于终止或步长小于0都是不合理的");

                        // An empty format box selects the constructor without a format argument,
                        // leaving formatting to IntRangeUriSet.
                        if (!string.IsNullOrEmpty(txtIntRangFormat.Text))
                            return new IntRangeUriSet(txtIntRangeURLExpr.Text,
                                                      txtIntRangFormat.Text,
                                                      start,
                                                      end,
                                                      step
                                                      );
                        else
                            return new IntRangeUriSet(txtIntRangeURLExpr.Text,
                                                      start,
                                                      end,
                                                      step
                                                      );
                    }

                case ListUriSet.TYPE :
                    {
                        // Lines is empty only when the box has no text at all; text holding just a
                        // line break yields two empty strings and passes this check.
                        if (txtUrlListUrls.Lines.Length < 1)
                            throw new EntityCheckFailedException("URL列表","至少得有一个URL");

                        ListUriSet item = new ListUriSet() ;

                        // Every line, blank ones included, is handed to AddUrl in order; whatever
                        // that method does with bad text is what the caller gets.
                        UpdateUrlsToListUriSet(item);

                        return item ;
                    }

                case ValueListUriSet.TYPE :
                    {
                        if (string.IsNullOrEmpty(txtValueListUrlExpr.Text))
                            throw new EntityCheckFailedException("基础URL表达式","不能为空");

                        // Same rule as the URL list: only a completely empty box fails, and blank
                        // lines are passed on as values.
                        if (txtValueListValues.Lines.Length < 1)
                            throw new EntityCheckFailedException("值列表","至少得有一个值");

                        ValueListUriSet item = new ValueListUriSet(txtValueListUrlExpr.Text);
                        UpdateValuesToValueListUriSet(item);

                        return item;
                    }

                // Also reached when no item is selected, for example after Display was given an
                // unrecognised set type.
                case DefaultUriSet.TYPE:
                default :
                    {
                        if (string.IsNullOrEmpty(txtDefaultURL.Text))
                            throw new EntityCheckFailedException("URL", "不能为空");

                        return new DefaultUriSet(txtDefaultURL.Text);
                    }
            }
        }

        /// <summary>
        /// Clears every panel's text boxes but leaves the combo selection alone. The step box loses
        /// its designer default of 1, so after CreateNew the user must type a step before GetUriSet
        /// accepts an integer range.
        /// </summary>
        public void ClearDisplay()
        {
            this.txtDefaultURL.Clear();

            this.txtIntRangeURLExpr.Clear();
            this.txtIntRangFormat.Clear();
            this.txtIntRangeStart.Clear();
            this.txtIntRangeEnd.Clear();
            this.txtIntRangeStep.Clear();

            this.txtUrlListUrls.Clear();

            this.txtValueListUrlExpr.Clear();
            this.txtValueListValues.Clear();
        }

        /// <summary>
        /// A null set returns early and leaves all fields as they were. Only the matched panel's
        /// fields are overwritten, so text left in the other panels from earlier use stays. Setting
        /// SelectedIndex raises SelectedIndexChanged, which switches the visible panel.
        /// </summary>
        public void Display(IUriSet uriset)
        {
            if (uriset == null)
                return;

            if (uriset is DefaultUriSet)
            {
                this.cmbURLGenTypes.SelectedIndex = 
                    cmbURLGenTypes.Items.IndexOf(DefaultUriSet.TYPE);

                DefaultUriSet item = uriset as DefaultUriSet;
                // AbsoluteUri shows the Uri's normalised form, which can differ from the text
                // originally typed.
                this.txtDefaultURL.Text = item.Url.AbsoluteUri;
            }
            else if (uriset is IntRangeUriSet)
            {
                this.cmbURLGenTypes.SelectedIndex =
                    cmbURLGenTypes.Items.IndexOf(IntRangeUriSet.TYPE);

                IntRangeUriSet item = uriset as IntRangeUriSet;
                this.txtIntRangeURLExpr.Text = item.UrlExpression;
                this.txtIntRangFormat.Text = item.Format;
                this.txtIntRangeStart.Text = item.Start.ToString();
                this.txtIntRangeEnd.Text = item.End.ToString();
                this.txtIntRangeStep.Text = item.Step.ToString();
            }
            else if (uriset is ListUriSet)
            {
                this.cmbURLGenTypes.SelectedIndex =
                    cmbURLGenTypes.Items.IndexOf(ListUriSet.TYPE);

                ListUriSet item = uriset as ListUriSet;

                // Lines come from walking the set's own enumerator, one AbsoluteUri per entry.
                this.txtUrlListUrls.Lines = GetUrlListUrlsString(item);
            }
            else if (uriset is ValueListUriSet)
            {
                this.cmbURLGenTypes.SelectedIndex =
                    cmbURLGenTypes.Items.IndexOf(ValueListUriSet.TYPE);

                ValueListUriSet item = uriset as ValueListUriSet;
                this.txtValueListUrlExpr.Text = item.UrlExpression;
                this.txtValueListValues.Lines = item.Values;
            }
            else
                this.cmbURLGenTypes.SelectedIndex = -1;
        }

        public void SetAsReadOnly()
        {
            this.cmbURLGenTypes.Enabled = false;
            this.pnlDefault.Enabled = false;
            this.pnlIntRange.Enabled = false;
            this.pnlUrlList.Enabled = false;
            this.pnlValueList.Enabled = false;
        }

        public void SetAsReadWrite()
        {
            // The combo stays disabled so an edited set keeps its type; only SetAsCreateNew
            // enables it.
            this.cmbURLGenTypes.Enabled = false;
            this.pnlDefault.Enabled = true;
            this.pnlIntRange.Enabled = true;
            this.pnlUrlList.Enabled = true;
            this.pnlValueList.Enabled = true;
        }

        public void SetAsCreateNew()
        {
            this.cmbURLGenTypes.Enabled = true;
            this.pnlDefault.Enabled = true;
            this.pnlIntRange.Enabled = true;
            this.pnlUrlList.Enabled = true;
            this.pnlValueList.Enabled = true;
        }

        #region Event Handler

        /// <summary>
        /// All four panels sit at nearly the same spot, so each is hidden first and exactly one is
        /// shown again. The null and unknown cases show the default panel, matching GetUriSet's
        /// default branch.
        /// </summary>
        private void cmbURLGenTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.pnlDefault.Visible = false;
            this.pnlIntRange.Visible = false;
            this.pnlUrlList.Visible = false;
            this.pnlValueList.Visible = false;

            switch (cmbURLGenTypes.SelectedItem as string)
            {
                case IntRangeUriSet.TYPE:
                    this.pnlIntRange.Visible = true;
                    break;

                case ListUriSet.TYPE :
                    this.pnlUrlList.Visible = true;
                    break;

                case ValueListUriSet.TYPE :
                    this.pnlValueList.Visible = true;
                    break;

                case DefaultUriSet.TYPE:
                default :
                    this.pnlDefault.Visible = true;
                    break;
            }
        }
        
        #endregion

        #region Utilities

        /// <summary>
        /// Reset comes before the MoveNext loop so collection starts from the first URL even if the
        /// set was walked before. The set's cursor is left past its last entry afterwards.
        /// </summary>
        private string[] GetUrlListUrlsString(ListUriSet lus)
        {
            List<string> lstrr = new List<string>() ;

            lus.Reset();
            while (lus.MoveNext())
                lstrr.Add(lus.GetCurrent().AbsoluteUri);

            return lstrr.ToArray() ;
        }
        private void UpdateUrlsToListUriSet(ListUriSet lus)
        {
            foreach (string url in txtUrlListUrls.Lines)
                lus.AddUrl(url);
        }

        /// <summary>
        /// Each line of the values box, blank ones included, is added in order after the base
        /// expression given to the constructor.
        /// </summary>
        private void UpdateValuesToValueListUriSet(ValueListUriSet vlus)
        {
            foreach (string val in txtValueListValues.Lines)
                vlus.AddParameterValue(val);
        }
#endregion

        #region Windows Form Designer generated code

    #region   IDisposable String

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only the container is disposed here; child controls added to Controls are disposed by
        // the base call.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion 

    #region    Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        { 
            this.label1 = new System.Windows.Forms.Label();
            this.txtDefaultURL = new System.Windows.Forms.TextBox();
            this.cmbURLGenTypes = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlDefault = new System.Windows.Forms.Panel();
            this.pnlIntRange = new System.Windows.Forms.Panel();
            this.txtIntRangeStep = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtIntRangFormat = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtIntRangeEnd = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtIntRangeStart = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtIntRangeURLExpr = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlUrlList = new System.Windows.Forms.Panel();
            this.txtUrlListUrls = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlValueList = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.txtValueListValues = new System.Windows.Forms.TextBox();
            this.txtValueListUrlExpr = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlDefault.SuspendLayout();
            this.pnlIntRange.SuspendLayout();
            this.pnlUrlList.SuspendLayout();
            this.pnlValueList.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "URL:";
            // 
            // txtDefaultURL
            // 
            this.txtDefaultURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDefaultURL.Location = new System.Drawing.Point(33, 7);
            this.txtDefaultURL.Name = "txtDefaultURL";
            this.txtDefaultURL.Size = new System.Drawing.Size(471, 20);
            this.txtDefaultURL.TabIndex = 1;
            // 
            // cmbURLGenTypes
            // 
            this.cmbURLGenTypes.FormattingEnabled = true;
            this.cmbURLGenTypes.Location = new System.Drawing.Point(131, 0);
            this.cmbURLGenTypes.Name = "cmbURLGenTypes";
            this.cmbURLGenTypes.Size = new System.Drawing.Size(121, 21);
            this.cmbURLGenTypes.TabIndex = 2;
            this.cmbURLGenTypes.SelectedIndexChanged += new System.EventHandler(this.cmbURLGenTypes_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "URL初始化表达式类型:";
            // 
            // pnlDefault
            // 
            this.pnlDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDefault.Controls.Add(this.txtDefaultURL);
            this.pnlDefault.Controls.Add(this.label1);
            this.pnlDefault.Location = new System.Drawing.Point(6, 33);
            this.pnlDefault.Name = "pnlDefault";
            this.pnlDefault.Size = new System.Drawing.Size(516, 35);
            this.pnlDefault.TabIndex = 4;
            // 
            // pnlIntRange
            // 
            this.pnlIntRange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlIntRange.Controls.Add(this.txtIntRangeStep);
            this.pnlIntRange.Controls.Add(this.label10);
            this.pnlIntRange.Controls.Add(this.txtIntRangFormat);
            this.pnlIntRange.Controls.Add(this.label6);
            this.pnlIntRange.Controls.Add(this.txtIntRangeEnd);
            this.pnlIntRange.Controls.Add(this.label5);
            this.pnlIntRange.Controls.Add(this.txtIntRangeStart);
            this.pnlIntRange.Controls.Add(this.label4);
            this.pnlIntRange.Controls.Add(this.txtIntRangeURLExpr);
            this.pnlIntRange.Controls.Add(this.label3);
            this.pnlIntRange.Location = new System.Drawing.Point(3, 27);
            this.pnlIntRange.Name = "pnlIntRange";
            this.pnlIntRange.Size = new System.Drawing.Size(516, 71);
            this.pnlIntRange.TabIndex = 5;
            // 
            // txtIntRangeStep
            // 
            this.txtIntRangeStep.Location = new System.Drawing.Point(292, 39);
            this.txtIntRangeStep.Name = "txtIntRangeStep";
            this.txtIntRangeStep.Size = new System.Drawing.Size(36, 20);
            this.txtIntRangeStep.TabIndex = 9;
            this.txtIntRangeStep.Text = "1";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(247, 43);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(39, 13);
            this.label10.TabIndex = 8;
            this.label10.Text = "步长：";
            // 
            // txtIntRangFormat
            // 
            this.txtIntRangFormat.Location = new System.Drawing.Point(404, 40);
            this.txtIntRangFormat.Name = "txtIntRangFormat";
            this.txtIntRangFormat.Size = new System.Drawing.Size(100, 20);
            this.txtIntRangFormat.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(363, 43);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "格式：";
            // 
            // txtIntRangeEnd
            // 
            this.txtIntRangeEnd.Location = new System.Drawing.Point(205, 39);
            this.txtIntRangeEnd.Name = "txtIntRangeEnd";
            this.txtIntRangeEnd.Size = new System.Drawing.Size(36, 20);
            this.txtIntRangeEnd.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(161, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "终止：";
            // 
            // txtIntRangeStart
            // 
            this.txtIntRangeStart.Location = new System.Drawing.Point(112, 40);
            this.txtIntRangeStart.Name = "txtIntRangeStart";
            this.txtIntRangeStart.Size = new System.Drawing.Size(43, 20);
            this.txtIntRangeStart.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "索引范围，起始为：";
            // 
            // txtIntRangeURLExpr
            // 
            this.txtIntRangeURLExpr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIntRangeURLExpr.Location = new System.Drawing.Point(95, 8);
            this.txtIntRangeURLExpr.Name = "txtIntRangeURLExpr";
            this.txtIntRangeURLExpr.Size = new System.Drawing.Size(409, 20);
            this.txtIntRangeURLExpr.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "URL表达式类型:";
            // 
            // pnlUrlList
            // 
            this.pnlUrlList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUrlList.Controls.Add(this.txtUrlListUrls);
            this.pnlUrlList.Controls.Add(this.label7);
            this.pnlUrlList.Location = new System.Drawing.Point(6, 27);
            this.pnlUrlList.Name = "pnlUrlList";
            this.pnlUrlList.Size = new System.Drawing.Size(516, 84);
            this.pnlUrlList.TabIndex = 6;
            // 
            // txtUrlListUrls
            // 
            this.txtUrlListUrls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrlListUrls.Location = new System.Drawing.Point(43, 6);
            this.txtUrlListUrls.Multiline = true;
            this.txtUrlListUrls.Name = "txtUrlListUrls";
            this.txtUrlListUrls.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtUrlListUrls.Size = new System.Drawing.Size(461, 74);
            this.txtUrlListUrls.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "URLs:";
            // 
            // pnlValueList
            // 
            this.pnlValueList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlValueList.Controls.Add(this.label9);
            this.pnlValueList.Controls.Add(this.txtValueListValues);
            this.pnlValueList.Controls.Add(this.txtValueListUrlExpr);
            this.pnlValueList.Controls.Add(this.label8);
            this.pnlValueList.Location = new System.Drawing.Point(3, 24);
            this.pnlValueList.Name = "pnlValueList";
            this.pnlValueList.Size = new System.Drawing.Size(516, 84);
            this.pnlValueList.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 33);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Values List:";
            // 
            // txtValueListValues
            // 
            this.txtValueListValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValueListValues.Location = new System.Drawing.Point(96, 30);
            this.txtValueListValues.Multiline = true;
            this.txtValueListValues.Name = "txtValueListValues";
            this.txtValueListValues.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtValueListValues.Size = new System.Drawing.Size(306, 51);
            this.txtValueListValues.TabIndex = 2;
            // 
            // txtValueListUrlExpr
            // 
            this.txtValueListUrlExpr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValueListUrlExpr.Location = new System.Drawing.Point(96, 4);
            this.txtValueListUrlExpr.Name = "txtValueListUrlExpr";
            this.txtValueListUrlExpr.Size = new System.Drawing.Size(408, 20);
            this.txtValueListUrlExpr.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Base Url Expr:";
            // 
            // WebUriSetCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlValueList);
            this.Controls.Add(this.pnlUrlList);
            this.Controls.Add(this.pnlDefault);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbURLGenTypes);
            this.Controls.Add(this.pnlIntRange);
            this.Name = "WebUriSetCtrl";
            this.Size = new System.Drawing.Size(525, 114);
            this.pnlDefault.ResumeLayout(false);
            this.pnlDefault.PerformLayout();
            this.pnlIntRange.ResumeLayout(false);
            this.pnlIntRange.PerformLayout();
            this.pnlUrlList.ResumeLayout(false);
            this.pnlUrlList.PerformLayout();
            this.pnlValueList.ResumeLayout(false);
            this.pnlValueList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    #endregion


    #endregion        

        private IContainer components;
        private Label label1;
        private TextBox txtDefaultURL;
        /// <summary>
        /// Its selected string is the single switch key shared by GetUriSet and the change handler.
        /// </summary>
        private ComboBox cmbURLGenTypes;
        private Label label2;
        private Panel pnlDefault;
        private Panel pnlIntRange;
        private TextBox txtIntRangeURLExpr;
        private Label label3;
        private TextBox txtIntRangeEnd;
        private Label label5;
        private TextBox txtIntRangeStart;
        private Label label4;
        private TextBox txtIntRangFormat;
        private Label label6;
        private Panel pnlUrlList;
        private TextBox txtUrlListUrls;
        private Label label7;
        private Panel pnlValueList;
        private Label label8;
        private Label label9;
        private TextBox txtValueListValues;
        private TextBox txtValueListUrlExpr;
        /// <summary>
        /// Starts as "1" from the designer, but ClearDisplay and Display overwrite it.
        /// </summary>
        private TextBox txtIntRangeStep;
        private Label label10;
    }
}
