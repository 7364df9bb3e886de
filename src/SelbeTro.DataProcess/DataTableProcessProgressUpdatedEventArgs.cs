/*
 * Event data that carries one integer progress value, set in the constructor and read-only
 * afterwards.
 */
using System;


namespace SelbeTro.DataProcess
{
    public class DataTableProcessProgressUpdatedEventArgs : EventArgs
    {
        private int _progressvalue;

        public int ProgressValue
        {
            get { return _progressvalue; }
        }

        public DataTableProcessProgressUpdatedEventArgs(int pv) 
        {
            _progressvalue = pv;
        }
    }
}
