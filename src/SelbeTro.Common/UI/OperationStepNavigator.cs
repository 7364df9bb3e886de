/*
 * Holds a private list of operation steps, which is created empty when the navigator is
 * constructed.
 */
namespace SelbeTro.Common.UI
{
    using System.Collections.Generic;

    public class OperationStepNavigator
    {
        private List<OperationStep> _steps;

        public OperationStepNavigator()
        {
            _steps = new List<OperationStep>();
        }
    }
}
