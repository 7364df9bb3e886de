/*
 * Windows Forms editor for StoreDataInSqlServerAction, made of a database profile control and a
 * column-mapping control. Both controls are docked in the same panel, and two link labels toggle
 * which one is visible. Create, View and Edit first switch both controls to the matching mode.
 * View and Edit then fill them from an existing action through Display. GetDesignedAction builds a
 * new action from the profile and the mappings currently entered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.DataProcess.Actions;
using SelbeTro.Common.UI.Win.Controls;
using SelbeTro.Common.Repository;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
	/// <summary>
	/// Action designer for <see cref="StoreDataInSqlServerAction"/>
	/// </summary>
	public class StoreDataInSqlServerActionDesignerCtrl : UserControl, IActionDesigner
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private SelbeTro.Common.UI.Win.Controls.DatabaseRepositoryProfileCtrl databaseRepositoryProfileCtrl1;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.LinkLabel lnkColumnMapping;
		private System.Windows.Forms.LinkLabel lnkSqlDbConn;
		private InputDataColumnMappingCtrl inputDataColumnMappingCtrl1;

		public StoreDataInSqlServerActionDesignerCtrl()
		{
			InitializeComponent();

			// The database settings show first and the mapping grid stays hidden, matching the
			// state the settings link produces.
			this.databaseRepositoryProfileCtrl1.Visible = true;
			this.inputDataColumnMappingCtrl1.Visible = false;
		}

		public Type ActionType
		{
			get
			{
				return typeof(StoreDataInSqlServerAction);
			}
		}

		public bool IsCompleted
		{
			get
			{
				string reason;
				// Only the database profile is validated, and the reason text is discarded. The
				// column mappings never affect completeness.
				return this.databaseRepositoryProfileCtrl1.Check(out reason);
			}
		}

		/// <summary>
		/// Intentionally does nothing for this designer.
		/// </summary>
		public void LinkHelper(object helper)
		{
		}

		public IAction GetDesignedAction()
		{
			return new StoreDataInSqlServerAction(this.databaseRepositoryProfileCtrl1.GetRepository(), this.inputDataColumnMappingCtrl1.GetColumnMappings());
		}

		public void Create()
		{
			this.SetAsCreateNew();
		}

		public void View(IAction action)
		{
			// The mode is applied first, and then the controls are populated from the action.
			this.SetAsReadOnly();
			this.Display(action);
		}

		public void Edit(IAction action)
		{
			this.SetAsReadWrite();
			this.Display(action);
		}

		private void SetAsReadOnly()
		{
			this.databaseRepositoryProfileCtrl1.SetAsReadonly();
			this.inputDataColumnMappingCtrl1.SetAsReadOnly();
		}

		private void SetAsReadWrite()
		{
			this.databaseRepositoryProfileCtrl1.SetAsReadWrite();
			this.inputDataColumnMappingCtrl1.SetAsReadWrite();
		}

		private void SetAsCreateNew()
		{
			this.databaseRepositoryProfileCtrl1.SetAsCreateNew();
			this.inputDataColumnMappingCtrl1.SetAsCreateNew();
		}

		private void Display(IAction action)
		{
			// A null action or one of another type leaves both controls unchanged.
			if (action != null && action is StoreDataInSqlServerAction)
			{
				StoreDataInSqlServerAction sqlAction = action as StoreDataInSqlServerAction;
				this.databaseRepositoryProfileCtrl1.Display(sqlAction.SqlDbTargetRepository);
				this.inputDataColumnMappingCtrl1.BindMappings(sqlAction.ExportColumnMappings);
			}
		}

		private void lnkSqlDbConn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The two link handlers swap visibility so that exactly one of the overlapping
			// controls shows.
			this.databaseRepositoryProfileCtrl1.Visible = true;
			this.inputDataColumnMappingCtrl1.Visible = false;
		}

		private void lnkColumnMapping_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.databaseRepositoryProfileCtrl1.Visible = false;
			this.inputDataColumnMappingCtrl1.Visible = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Releases designer-created components only on explicit disposal, then lets the base
			// control dispose its children.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.inputDataColumnMappingCtrl1 = new SelbeTro.DataProcess.UI.Win.Controls.InputDataColumnMappingCtrl();
			this.databaseRepositoryProfileCtrl1 = new SelbeTro.Common.UI.Win.Controls.DatabaseRepositoryProfileCtrl();
			this.lblNote = new System.Windows.Forms.Label();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.lnkColumnMapping = new System.Windows.Forms.LinkLabel();
			this.lnkSqlDbConn = new System.Windows.Forms.LinkLabel();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.inputDataColumnMappingCtrl1);
			this.splitContainer1.Panel1.Controls.Add(this.databaseRepositoryProfileCtrl1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.lblNote);
			this.splitContainer1.Size = new System.Drawing.Size(653, 390);
			this.splitContainer1.SplitterDistance = 315;
			this.splitContainer1.TabIndex = 0;
			// 
			// inputDataColumnMappingCtrl1
			// 
			this.inputDataColumnMappingCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputDataColumnMappingCtrl1.Location = new System.Drawing.Point(0, 0);
			this.inputDataColumnMappingCtrl1.Name = "inputDataColumnMappingCtrl1";
			this.inputDataColumnMappingCtrl1.Size = new System.Drawing.Size(653, 315);
			this.inputDataColumnMappingCtrl1.TabIndex = 1;
			// 
			// databaseRepositoryProfileCtrl1
			// 
			this.databaseRepositoryProfileCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.databaseRepositoryProfileCtrl1.Location = new System.Drawing.Point(3, 3);
			this.databaseRepositoryProfileCtrl1.Name = "databaseRepositoryProfileCtrl1";
			this.databaseRepositoryProfileCtrl1.Size = new System.Drawing.Size(650, 194);
			this.databaseRepositoryProfileCtrl1.TabIndex = 0;
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblNote.Location = new System.Drawing.Point(0, 0);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(242, 65);
			this.lblNote.TabIndex = 0;
			this.lblNote.Text = @"If following option is not checked, boolean value and empty string will be treated as NULL when inserting into database, and must provide these populate information if have.
If the number of data columns is less than the amount of export columns, those export columns without populate information will also be treated as NULL.";
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.lnkColumnMapping);
			this.splitContainer2.Panel1.Controls.Add(this.lnkSqlDbConn);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
			this.splitContainer2.Size = new System.Drawing.Size(653, 442);
			this.splitContainer2.SplitterDistance = 48;
			this.splitContainer2.TabIndex = 1;
			// 
			// lnkColumnMapping
			// 
			this.lnkColumnMapping.AutoSize = true;
			this.lnkColumnMapping.Location = new System.Drawing.Point(3, 27);
			this.lnkColumnMapping.Name = "lnkColumnMapping";
			this.lnkColumnMapping.Size = new System.Drawing.Size(86, 13);
			this.lnkColumnMapping.TabIndex = 1;
			this.lnkColumnMapping.TabStop = true;
			this.lnkColumnMapping.Text = "Column &Mapping";
			this.lnkColumnMapping.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkColumnMapping_LinkClicked);
			// 
			// lnkSqlDbConn
			// 
			this.lnkSqlDbConn.AutoSize = true;
			this.lnkSqlDbConn.Location = new System.Drawing.Point(3, 5);
			this.lnkSqlDbConn.Name = "lnkSqlDbConn";
			this.lnkSqlDbConn.Size = new System.Drawing.Size(119, 13);
			this.lnkSqlDbConn.TabIndex = 0;
			this.lnkSqlDbConn.TabStop = true;
			this.lnkSqlDbConn.Text = "SQL Database &Settings";
			this.lnkSqlDbConn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSqlDbConn_LinkClicked);
			// 
			// StoreDataInSqlServerActionDesignerCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer2);
			this.Name = "StoreDataInSqlServerActionDesignerCtrl";
			this.Size = new System.Drawing.Size(653, 442);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel1.PerformLayout();
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
