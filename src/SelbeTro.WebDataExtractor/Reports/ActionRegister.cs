using SelbeTro.Automation.Designer;

namespace SelbeTro.Reports.MSReporting.UI
{
    /// <summary>
    /// The designers of the report actions: that part is not in this program, so none.
    /// </summary>
    public class ActionRegister
    {
        public static DesignerRegisterItem[] GetAllDesignerRegisterItems()
        {
            return new DesignerRegisterItem[0];
        }
    }
}
