namespace Application.CaApplication;

/// <summary>
/// Date helper the CaApplication handlers call on <see cref="DateOnly"/>; declared in the root
/// namespace so every Application.CaApplication.* file sees it without a using.
/// </summary>
internal static class DateOnlyExtensions
{
    /// <summary>The date at midnight.</summary>
    public static DateTime ToDateTime(this DateOnly date) => date.ToDateTime(TimeOnly.MinValue);
}
