namespace lanreRex.Translate.Attributes;


/// <summary>
/// Marks a property that should be automatically translated when saved to the database.
/// Properties with this attribute will be translated to all enabled languages.
/// </summary>
/// <example>
/// <code>
/// public class Exam
/// {
///     [AutoTranslate]
///     public string Name { get; set; }
///
///     [AutoTranslate(sourceLanguage: "pl-PL")]
///     public string Description { get; set; }
/// }
/// </code>
/// </example>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class AutoTranslateAttribute : Attribute
{
    /// <summary>
    /// Source language for translations. If not specified, the default source language will be used.
    /// </summary>
    public string? SourceLanguage { get; set; }

    public AutoTranslateAttribute()
    {
    }

    /// <summary>
    /// An explicit source language overrides the interceptor's default. When it is null, the
    /// default from the options is used instead.
    /// </summary>
    public AutoTranslateAttribute(string sourceLanguage)
    {
        SourceLanguage = sourceLanguage;
    }
}
