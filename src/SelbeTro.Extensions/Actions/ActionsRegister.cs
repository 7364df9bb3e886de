/*
 * Lists the action designers this assembly offers, each pairing an action type with its designer
 * control and helper control type. The list depends on the application license.
 */
using System.Collections.Generic;
using SelbeTro.Automation.Designer;
using SelbeTro.Common.License;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.Extensions.Actions.ActionDesigners;

namespace SelbeTro.Extensions.Actions
{
    public class ActionsRegister
    {
        public static DesignerRegisterItem[] GetAllDesignerRegisterItems()
        {
            List<DesignerRegisterItem> items = new List<DesignerRegisterItem>();
            // Under any other license the result is an empty array, not null.
            if (AppLicense.Default.IsDevelope || AppLicense.Default.IsEnterprise)
            {
                // The helper type is MarkableWebbrowserCtrl because that is the only type either
                // designer's LinkHelper accepts.
                items.Add(new DesignerRegisterItem(typeof(ClickButtonByPathAndSubmitWebBrowserAction), typeof(ClickButtonByPathAndSubmitWebBrowserActionDesignerCtrl), typeof(MarkableWebbrowserCtrl)));
                items.Add(new DesignerRegisterItem(typeof(SubmitFormByPathWebBrowserAction), typeof(SubmitFormByPathWebBrowserActionDesignerCtrl), typeof(MarkableWebbrowserCtrl)));
            }

            return items.ToArray();
        }
    }
}
