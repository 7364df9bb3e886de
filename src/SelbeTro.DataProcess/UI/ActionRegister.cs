/*
 * Supplies the automation designer with the data processing actions it can offer, each paired with
 * the Windows Forms control that edits that action's settings. GetAllDesignerRegisterItems builds
 * a new array on each call. The array holds seven pairs: storing data in XML, text files, Excel
 * and SQL Server, merging into SQL Server, storing images in files, and filtering data tables.
 * Because both types are given as Type objects, nothing is instantiated here; creating instances
 * is left to whoever consumes the items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SelbeTro.Automation.Actions;
using SelbeTro.Automation.Designer;

namespace SelbeTro.DataProcess.UI
{
    public class ActionRegister
    {        
        /// <summary>
        /// To register another action, add a DesignerRegisterItem that pairs its action type with
        /// its designer control type. Entries come back in the order they are added.
        /// </summary>
        public static SelbeTro.Automation.Designer.DesignerRegisterItem[] GetAllDesignerRegisterItems()
        {
            List<SelbeTro.Automation.Designer.DesignerRegisterItem> l = new List<SelbeTro.Automation.Designer.DesignerRegisterItem>();
            l.Add(new SelbeTro.Automation.Designer.DesignerRegisterItem(typeof(SelbeTro.DataProcess.Actions.StoreDataInXmlAction), typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInXmlActionDesignerCtrl)));           
            l.Add(new SelbeTro.Automation.Designer.DesignerRegisterItem(typeof(SelbeTro.DataProcess.Actions.StoreDataInTextFileAction), typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInTextFileActionDesignerCtrl)));
            l.Add(new SelbeTro.Automation.Designer.DesignerRegisterItem(typeof(SelbeTro.DataProcess.Actions.StoreDataInExcelAction), typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInExcelActionDesignerCtrl)));           
            l.Add(new SelbeTro.Automation.Designer.DesignerRegisterItem(typeof(SelbeTro.DataProcess.Actions.StoreDataInSqlServerAction), typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreDataInSqlServerActionDesignerCtrl)));
            l.Add(new SelbeTro.Automation.Designer.DesignerRegisterItem(typeof(SelbeTro.DataProcess.Actions.MergeDataToSqlServerAction), typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.MergeDataToSqlServerActionDesignerCtrl)));
            l.Add(new SelbeTro.Automation.Designer.DesignerRegisterItem(typeof(SelbeTro.DataProcess.Actions.StoreImageInFilesAction), typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.StoreImageInFilesActionDesignerCtrl)));
            l.Add(new SelbeTro.Automation.Designer.DesignerRegisterItem(typeof(SelbeTro.DataProcess.Actions.FilterDataTableAction), typeof(SelbeTro.DataProcess.UI.Win.Controls.ActionDesigners.FilterDataTableActionDesignerCtrl)));
            return l.ToArray();
        }
    }       
}
