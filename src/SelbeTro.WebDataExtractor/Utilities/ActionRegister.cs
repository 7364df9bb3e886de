using SelbeTro.Automation.Designer;

namespace SelbeTro.Utilities.UI.Win
{
    /// <summary>
    /// The designers of the utility actions: that part is not in this program, so none.
    /// </summary>
    public class ActionRegister
    {
        public static DesignerRegisterItem[] GetAllDesignerRegisterItems()
        {
            return new DesignerRegisterItem[0];
        }
    }
}
