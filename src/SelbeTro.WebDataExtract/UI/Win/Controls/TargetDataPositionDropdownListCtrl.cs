/*
 * A user control wrapping one combo box bound to every TargetDataPosition value. It exposes the
 * current choice as a typed property, can be switched between read-only and editable, and raises
 * TargetDataPositionChanged whenever the combo box's selected index changes, including changes
 * made through the property setter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelbeTro.WebDataExtract.UI.Win.Controls
{
    public delegate void OnTargetDataPositionChangedEventHandler(object sender, TargetDataPositionChangedEventArgs e);

    public class TargetDataPositionChangedEventArgs : EventArgs
    {
        public readonly TargetDataPosition SelectedPosition;

        public TargetDataPositionChangedEventArgs(TargetDataPosition position)
        {
            SelectedPosition = position;
        }
    }

    public class TargetDataPositionDropdownListCtrl : UserControl
    {

        public TargetDataPositionDropdownListCtrl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates comboBox1.
            InitDropdownListItems();
        }

        public TargetDataPosition SelectedPosition
        {
            get { return (TargetDataPosition)comboBox1.SelectedItem; }
            // A value not found among the items gives index -1, which clears the selection.
            set { comboBox1.SelectedIndex = comboBox1.Items.IndexOf(value); }
        }

        private void InitDropdownListItems()
        {
            // The items are the boxed enum values themselves, which is what lets the getter cast
            // SelectedItem straight back to TargetDataPosition.
            comboBox1.DataSource = Enum.GetValues(typeof(TargetDataPosition));
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
        }

        public void SetAsReadonly()
        {
            comboBox1.Enabled = false;
        }

        public void SetAsReadWrite()
        {
            comboBox1.Enabled = true; ;
        }


        public event OnTargetDataPositionChangedEventHandler TargetDataPositionChanged;

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null check covers having no subscribers, which is the case while the constructor
            // binds the items.
            if (TargetDataPositionChanged != null)
                TargetDataPositionChanged(this, new TargetDataPositionChangedEventArgs(SelectedPosition));
        }

        private IContainer components = null;
        private ComboBox comboBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBox1 = new ComboBox();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(0, 0);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(150, 21);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // TargetDataPositionDropdownListCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBox1);
            this.Name = "TargetDataPositionDropdownListCtrl";
            this.Size = new Size(150, 22);
            this.ResumeLayout(false);
        }
    }
}
