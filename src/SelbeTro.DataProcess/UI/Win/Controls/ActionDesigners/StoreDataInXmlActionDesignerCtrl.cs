/*
 * Edits a StoreDataInXmlAction through two text fields. Display copies the repository's
 * RawContainer and RawSheet into Folder and File, and GetDesignedAction builds a new action from a
 * RepositoryProfile of those two texts. The keys "Folder" and "File" must match across the
 * constructor, RequiredFields, Display and GetDesignedAction.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Common.Repository;
using SelbeTro.DataProcess.Actions;

namespace SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners
{
    /// <summary>
    /// Designs a StoreDataInXmlAction: the folder and file of the XML file.
    /// </summary>
    public class StoreDataInXmlActionDesignerCtrl : FieldsActionDesignerCtrl
    {
        public StoreDataInXmlActionDesignerCtrl()
        {
            AddField("Folder", new TextBox());
            AddField("File", new TextBox());
        }

        public override Type ActionType
        {
            get { return typeof(StoreDataInXmlAction); }
        }

        protected override string[] RequiredFields
        {
            get { return new string[] { "Folder", "File" }; }
        }

        protected override void Display(IAction action)
        {
            StoreDataInXmlAction store = action as StoreDataInXmlAction;
            // An action of another type, or one with no repository, leaves the fields as they are.
            if (store == null || store.XmlTargetRepository == null)
                return;
            SetText("Folder", store.XmlTargetRepository.RawContainer);
            SetText("File", store.XmlTargetRepository.RawSheet);
        }

        public override IAction GetDesignedAction()
        {
            return new StoreDataInXmlAction(new RepositoryProfile(Text("Folder"), Text("File")));
        }
    }
}
