namespace Presentation.Utility;

/// <summary>
/// Names the database error number that means the action tried to save an overlapping time entry;
/// HandleDuplicateTimeConflictExceptionAttribute turns that error into 409 Conflict.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class DuplicateTimeConflictAttribute(int sqlErrorNumber) : Attribute
{
    public int SqlErrorNumber { get; } = sqlErrorNumber;
}
