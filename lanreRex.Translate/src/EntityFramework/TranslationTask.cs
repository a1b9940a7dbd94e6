namespace lanreRex.Translate.EntityFramework;


/// <summary>
/// Represents a translation task to be executed
/// </summary>
internal class TranslationTask
{
    public required object Entity { get; set; }
    public required string PropertyName { get; set; }
    public required string OriginalText { get; set; }
    public required string TargetLanguage { get; set; }
    public required string SourceLanguage { get; set; }
    /// <summary>
    /// This stays null unless the provider's result contains the task's original text.
    /// </summary>
    public string? TranslatedText { get; set; }
}
