/*
 * Fluent builder for one scripted step: a start condition, a start action, a repeated action, an
 * end condition and an end action. WaitFor, Do and Repeat create the event. The instance methods
 * fill in the remaining delegates and return this so they can be chained. This type only stores
 * the delegates and the started flag; nothing here invokes them.
 */
using System;

public class ScriptEvent
{
    public Func<bool> StartCondition;
    public Action StartAction;
    public Func<bool> EndCondition;
    public Action RunAction;
    public Action EndAction;
    public bool started;

    public static ScriptEvent WaitFor(Func<bool> startCondition)
    {
        return new ScriptEvent { StartCondition = startCondition };
    }

    public ScriptEvent ThenDo(Action startAction)
    {
        StartAction = startAction;
        return this;
    }

    /// <summary>
    /// The value is captured when the event is built, not when the action runs.
    /// </summary>
    public ScriptEvent ThenDo(Action<string> startAction, string value)
    {
        StartAction = () => startAction(value);
        return this;
    }

    /// <summary>
    /// Each setter overwrites any earlier delegate, so calling ThenDo twice keeps only the last
    /// action.
    /// </summary>
    public ScriptEvent ThenDo<T>(Action<T> startAction, T value)
    {
        StartAction = () => startAction(value);
        return this;
    }

    public static ScriptEvent Do(Action startAction)
    {
        return new ScriptEvent { StartAction = startAction };
    }

    public static ScriptEvent Do(Action<string> startAction, string value)
    {
        return new ScriptEvent { StartAction = () => startAction(value) };
    }

    public static ScriptEvent Do<T>(Action<T> startAction, T value)
    {
        return new ScriptEvent { StartAction = () => startAction(value) };
    }

    /// <summary>
    /// Can be chained after WaitFor or Do, so one event can have both a start action and a repeated
    /// action.
    /// </summary>
    public ScriptEvent ThenRepeat(Action runAction)
    {
        RunAction = runAction;
        return this;
    }

    public static ScriptEvent Repeat(Action runAction)
    {
        return new ScriptEvent { RunAction = runAction };
    }

    public ScriptEvent Until(Func<bool> endCondition)
    {
        EndCondition = endCondition;
        return this;
    }

    public ScriptEvent Finally(Action endAction)
    {
        EndAction = endAction;
        return this;
    }

    public ScriptEvent Finally(Action<string> endAction, string value)
    {
        EndAction = () => endAction(value);
        return this;
    }

    public ScriptEvent Finally<T>(Action<T> endAction, T value)
    {
        EndAction = () => endAction(value);
        return this;
    }
}
