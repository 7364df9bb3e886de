/*
 * Event data carrying a selected PlanOnto, set once in the constructor and exposed read-only
 * through SelectedPlanOnto; a null is stored as given.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Automation.Onto;
using System.Runtime.CompilerServices;

namespace SelbeTro.Automation.UI
{
    public class PlanOntoSelectedEventArgs : EventArgs
    {
        private PlanOnto _po;

        public PlanOnto SelectedPlanOnto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _po; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlanOntoSelectedEventArgs(PlanOnto po)
        {
            _po=po; 
        }


    }
}
