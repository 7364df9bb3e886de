using SelbeTro.Automation.Designer;

namespace SelbeTro.WebBrowserX.IE.Actions
{
    /// <summary>
    /// The designers of this part's browser actions: none of its actions has one.
    /// </summary>
    public class ActionsRegister
    {
        public static DesignerRegisterItem[] GetAllDesignerRegisterItems()
        {
            return new DesignerRegisterItem[0];
        }
    }
}
