namespace Presentation.Utility;

/// <summary>
/// SQL Server error numbers that actions name in DuplicateTimeConflictAttribute.
/// </summary>
public static class SqlErrorNumbers
{
    /// <summary>
    /// A second row for the same time slot breaks a unique index (duplicate key row).
    /// </summary>
    public const int OverlappingTimeConstraint = 2601;
}
