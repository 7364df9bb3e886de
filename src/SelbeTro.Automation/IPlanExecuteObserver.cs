/*
 * Receives timestamped notifications about a plan run: start, end, cancel, progress as text or as
 * an action, and each step's start, stop and error, then returns output, optionally by name.
 */
using System;

namespace SelbeTro.Automation
{
    public interface IPlanExecuteObserver
    {
        bool IsRunning { get; }

        void UpdateStart(DateTime time);

        void UpdateEnd(DateTime time);

        void UpdateCancel(DateTime time);

        void UpdateProgress(DateTime time, string message);

        void UpdateProgress(DateTime time, IAction action);

        void UpdateStepStart(DateTime time, IAction action);

        void UpdateStepStop(DateTime time, IAction action);

        void UpdateStepError(DateTime time, IAction action, Exception err);

        object GetOutput();

        object GetOutput(string nam);
    }
}
