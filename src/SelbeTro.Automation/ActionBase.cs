/*
 * Declares the contract each automation action implements: an id and name, a Process call taking
 * an ExecutionContext, built-in and definition parameter arrays, parameter access by name with an
 * optional direction and keyword given as strings, and hooks to attach, detach and notify an
 * observer. Two parameter-direction enums sit beside it.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Threading;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Inside this namespace this enum, not System.Data.ParameterDirection, is what the bare name
    /// resolves to, because the enclosing namespace's own types are looked up before using
    /// directives.
    /// </summary>
    public enum ParameterDirection
    {
        None, Input, Output, Both
    }

    internal enum ActionParameterDirection
    {
        In, Out, InOut
    }

    public interface IAction
    {
        System.Guid Id { get; }

        string Name { get; }

        bool IsComInvolved { get; }

        void Process(ExecutionContext context);

        RuntimeParameter[] BuiltInParameters { get; }

        RuntimeParameter[] DefParameters { get; }

        int ApplyBuiltInParameters();

        void SetParameter(string name, object value);

        void SetParameter(string name, object value, string direction, string keyword);

        object GetParameter(string name);

        string[] GetDefParaString();

        string[] GetRuntimeParaString();

        bool DoesNeedInput { get; }

        bool HasOutput { get; }

        string GetMessage();

        bool IsObserved { get; }

        void AttachObserver(IPlanExecuteObserver observer);

        void DetachObserver();

        void NotifyObserver(string message);
    }
}
