/*
 * Holds user-facing messages about find rules as constants, for callers to show or throw.
 */
namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Message texts shown to users.
    /// </summary>
    public class UserMessages
    {
        public const string COMMON_MESSAGE2 = "The rule text is not valid.";
        public const string COMMON_MESSAGE39 = "The expected tag of the rule is empty.";
        public const string COMMON_MESSAGE41 = "The expected id of the rule is empty.";
        public const string COMMON_MESSAGE42 = "The rule text is empty.";
        public const string COMMON_MESSAGE43 = "Building the id rule failed.";
        public const string COMMON_MESSAGE44 = "Building the id rule failed: no rule.";
        /// <summary>
        /// Ends in ": " so that a caller can append the reason.
        /// </summary>
        public const string COMMON_MESSAGE45 = "The rule text is not valid: ";
    }
}
