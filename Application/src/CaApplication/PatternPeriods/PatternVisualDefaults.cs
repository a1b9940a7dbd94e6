/*
 * Default hex colors for pattern display: black text on a light gray background.
 */
namespace Application.CaApplication.PatternPeriods;

internal static class PatternVisualDefaults
{
    internal const string FontColor = "#000000";
    internal const string BackgroundColor = "#eaeaea";
}
