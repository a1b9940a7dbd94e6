namespace Presentation;

/// <summary>
/// Names of the application areas an action belongs to, as given to ApplicationInfoActionFilter.
/// </summary>
public static class ApplicationConst
{
    public const string Calendar = nameof(Calendar);
}
