/*
 * Lets a user design a ReadUrlListFromTextFileAction by picking a text file of URLs; all editing
 * state lives in the embedded urlFileCtrl1. Create, View and Edit first put that control into
 * create, read-only or read-write mode. View and Edit then load the action's TextFileRepository
 * into it. GetDesignedAction builds a new action from the control's entity only once a file name
 * has been given.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.WebBrowserX;
using SelbeTro.WebDataExtract.Actions;
using System.Runtime.CompilerServices;
using SelbeTro.WebDataExtract.UI.Win.Controls.Shared;

namespace SelbeTro.WebDataExtract.UI.Win.Controls.ActionDesigners
{
    public partial class ReadUrlListFromTextActionDesignerCtrl : UserControl, IActionDesigner
    {
        #region IActionDesigner Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReadUrlListFromTextActionDesignerCtrl()
        {
            InitializeComponent();
        }


        public Type ActionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return typeof(ReadUrlListFromTextFileAction); }
        }

        public bool IsCompleted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return urlFileCtrl1.HasFileNameSpecified; }
        }

        /// <summary>
        /// Ignores the helper it is given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LinkHelper(object helper)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAction GetDesignedAction()
        {
            // Returns null rather than an action while no file name is set, so callers must check
            // IsCompleted or test the result for null.
            if (!IsCompleted)
                return null;
            return new ReadUrlListFromTextFileAction(urlFileCtrl1.GetEntity());
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Create()
        {
            SetAsCreateNew();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void View(IAction action)
        {
            SetAsReadOnly();
            Display(action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Edit(IAction action)
        {
            SetAsReadWrite();
            Display(action);
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAsReadOnly()
        {
            urlFileCtrl1.SetAsReadOnly();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAsReadWrite()
        {
            urlFileCtrl1.SetAsReadWrite();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAsCreateNew()
        {
            urlFileCtrl1.SetAsCreateNew();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Display(IAction action)
        {
            // A null action, or an action of another type, is ignored, leaving the control as the
            // mode call left it.
            if (action != null && action is ReadUrlListFromTextFileAction)
            {
                ReadUrlListFromTextFileAction readuact = action as ReadUrlListFromTextFileAction;
                urlFileCtrl1.Display(readuact.TextFileRepository);
            }
        }
    }
}
