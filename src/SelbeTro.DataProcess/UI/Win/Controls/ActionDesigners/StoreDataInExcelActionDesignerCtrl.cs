/*
 * Provides the designer for StoreDataInExcelAction: a Workbook text box, a Sheet text box and a
 * header check box, each registered as a field of the base designer. Display fills them from an
 * action's profile, using its raw container and sheet, and from its header flag; GetDesignedAction
 * builds a new action from the trimmed texts with the profile type "Excel". Only Workbook and
 * Sheet must be filled for the design to be complete.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess.Actions;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    /// <summary>
    /// Designs a StoreDataInExcelAction: the workbook file, the sheet and whether a header row is written.
    /// </summary>
    public class StoreDataInExcelActionDesignerCtrl : FieldsActionDesignerCtrl
    {
        /// <summary>
        /// Starts checked, as the base Create also leaves it, so a new design writes the header row
        /// by default.
        /// </summary>
        private readonly CheckBox _header = new CheckBox { Text = "Write the header row", Checked = true };

        public StoreDataInExcelActionDesignerCtrl()
        {
            AddField("Workbook", new TextBox());
            AddField("Sheet", new TextBox());
            AddField("Header", _header);
        }

        public override Type ActionType
        {
            get { return typeof(StoreDataInExcelAction); }
        }

        protected override string[] RequiredFields
        {
            get { return new string[] { "Workbook", "Sheet" }; }
        }

        protected override void Display(IAction action)
        {
            StoreDataInExcelAction store = action as StoreDataInExcelAction;
            // Another kind of action, or one without a profile, leaves the fields as they were.
            if (store == null || store.XlsTargetRepository == null)
                return;
            SetText("Workbook", store.XlsTargetRepository.RawContainer);
            SetText("Sheet", store.XlsTargetRepository.RawSheet);
            _header.Checked = store.DoesWriteHeader;
        }

        public override IAction GetDesignedAction()
        {
            return new StoreDataInExcelAction(new RepositoryProfile("Excel", Text("Workbook"), Text("Sheet")), _header.Checked);
        }
    }
}
