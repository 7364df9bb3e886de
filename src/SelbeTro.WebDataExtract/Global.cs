namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Public globalization for rest module design.
    /// </summary>
    public class Global
    {
        /// <summary>
        /// Module name
        /// </summary>
        public const string MODULE = @"WebDataExtract";

        /// <summary>
        /// Module version
        /// </summary>
        public const string VERSION = @"1.0";

        /// <summary>
        /// The trial version limits.
        /// </summary>
        public const string TRIAL_LIMITS = @"Trial version only extract top 10 records and maximum first 2 pages";

        /// <summary>
        /// Null or empty means no default folder; HasDefaultFolder reports this.
        /// </summary>
        private static string _defaultFolder;

        /// <summary>
        /// Gets specified whether the folder is specified.
        /// </summary>
        public static bool HasDefaultFolder { get { return !string.IsNullOrEmpty(_defaultFolder); } }

        /// <summary>
        /// Gets and sets the default folder
        /// </summary>
        public static string DefaultFolder { get { return _defaultFolder; } set { _defaultFolder = value; } }
    }
}
