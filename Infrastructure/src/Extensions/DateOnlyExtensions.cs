namespace Infrastructure;

/// <summary>
/// Date helpers the infrastructure code calls on <see cref="DateOnly"/>; declared in the root
/// namespace so every Infrastructure.* file sees them without a using.
/// </summary>
internal static class DateOnlyExtensions
{
    /// <summary>The date at midnight.</summary>
    public static DateTime ToDateTime(this DateOnly date) => date.ToDateTime(TimeOnly.MinValue);
}
