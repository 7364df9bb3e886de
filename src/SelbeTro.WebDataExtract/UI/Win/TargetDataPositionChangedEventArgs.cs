namespace SelbeTro.WebDataExtract.UI.Win
{
    /// <summary>
    /// Defines the arguments of tag position changed.
    /// </summary>
    public class TargetDataPositionChangedEventArgs
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards.
        /// </summary>
        private TargetDataPosition _pos;

        public TargetDataPosition Position { get { return _pos; } }

        public TargetDataPositionChangedEventArgs(TargetDataPosition pos)
        {
            _pos = pos;
        }
    }
}
