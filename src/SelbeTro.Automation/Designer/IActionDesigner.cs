/*
 * Contract for a designer bound to one action type: it creates, views or edits an IAction and
 * returns the designed one.
 */
using System;

namespace SelbeTro.Automation.Designer
{
    public interface IActionDesigner
    {
        Type ActionType { get; }
        bool IsCompleted { get; }

        void LinkHelper(object helper);

        IAction GetDesignedAction();

        void Create();

        void View(IAction action);

        void Edit(IAction action);
    }
}
