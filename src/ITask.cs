/// <summary>
/// Task contract with a settable integer TaskID and TaskName; it is internal to its assembly.
/// </summary>
interface ITask
{
    int TaskID
    {
        get;
        set;
    }
    string TaskName
    {
        get;
        set;
    }
}
