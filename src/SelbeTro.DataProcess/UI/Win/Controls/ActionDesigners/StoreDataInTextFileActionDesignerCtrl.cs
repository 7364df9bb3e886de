/*
 * Provides the designer for StoreDataInTextFileAction: Folder, File and Delimiter text boxes
 * registered as fields of the base designer. Display fills them from an action's raw container,
 * raw sheet and column delimiter, and GetDesignedAction builds a new action from the trimmed texts
 * with the profile type "FileSystem". Folder and File must be filled; the delimiter may stay
 * empty.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess.Actions;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    /// <summary>
    /// Designs a StoreDataInTextFileAction: the folder and file of the text file and the column delimiter.
    /// </summary>
    public class StoreDataInTextFileActionDesignerCtrl : FieldsActionDesignerCtrl
    {
        public StoreDataInTextFileActionDesignerCtrl()
        {
            AddField("Folder", new TextBox());
            AddField("File", new TextBox());
            AddField("Delimiter", new TextBox());
        }

        public override Type ActionType
        {
            get { return typeof(StoreDataInTextFileAction); }
        }

        protected override string[] RequiredFields
        {
            get { return new string[] { "Folder", "File" }; }
        }

        protected override void Display(IAction action)
        {
            StoreDataInTextFileAction store = action as StoreDataInTextFileAction;
            // Another kind of action, or one without a profile, leaves the fields as they were.
            if (store == null || store.TextTargetRepository == null)
                return;
            SetText("Folder", store.TextTargetRepository.RawContainer);
            SetText("File", store.TextTargetRepository.RawSheet);
            SetText("Delimiter", store.ColumnDelimiter);
        }

        public override IAction GetDesignedAction()
        {
            // An empty Delimiter box is passed on as an empty string, not as null.
            return new StoreDataInTextFileAction(new RepositoryProfile("FileSystem", Text("Folder"), Text("File")), Text("Delimiter"));
        }
    }
}
