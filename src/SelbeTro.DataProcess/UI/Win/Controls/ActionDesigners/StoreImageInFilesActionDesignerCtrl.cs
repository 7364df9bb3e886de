/*
 * Edits a StoreImageInFilesAction through four text fields keyed by name. Display copies the
 * action's folder, file name expression, image column and name column into them, and
 * GetDesignedAction passes the four texts back to a new action's constructor. The same four keys
 * appear in the constructor, RequiredFields, Display and GetDesignedAction, so renaming a field
 * means changing it in all four places.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess.Actions;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    /// <summary>
    /// Designs a StoreImageInFilesAction: the folder, the file name expression ({0} = the name column's value), the image column and the name column.
    /// </summary>
    public class StoreImageInFilesActionDesignerCtrl : FieldsActionDesignerCtrl
    {
        public StoreImageInFilesActionDesignerCtrl()
        {
            AddField("Folder", new TextBox());
            AddField("FileNameExpression", new TextBox());
            AddField("ImageColumn", new TextBox());
            AddField("FileNameColumn", new TextBox());
        }

        public override Type ActionType
        {
            get { return typeof(StoreImageInFilesAction); }
        }

        protected override string[] RequiredFields
        {
            get { return new string[] { "Folder", "FileNameExpression", "ImageColumn", "FileNameColumn" }; }
        }

        protected override void Display(IAction action)
        {
            StoreImageInFilesAction store = action as StoreImageInFilesAction;
            // A null action or one of another type leaves the fields unchanged.
            if (store == null)
                return;
            SetText("Folder", store.Folder);
            SetText("FileNameExpression", store.FileNameExpr);
            SetText("ImageColumn", store.ImageColumn);
            SetText("FileNameColumn", store.ImageFileNameValueColumn);
        }

        public override IAction GetDesignedAction()
        {
            // Argument order matters: folder, expression, image column, then name column.
            return new StoreImageInFilesAction(Text("Folder"), Text("FileNameExpression"), Text("ImageColumn"), Text("FileNameColumn"));
        }
    }
}
