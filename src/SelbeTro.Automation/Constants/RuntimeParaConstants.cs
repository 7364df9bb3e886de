namespace SelbeTro.Automation.Constants
{
    /// <summary>
    /// Names of parameters shared by several actions.
    /// </summary>
    public class RuntimeParaConstants
    {
        /// <summary>
        /// The rule chain that finds the control an action works on.
        /// </summary>
        public const string ControlUnify = "ControlFindRuleChain";
    }
}
