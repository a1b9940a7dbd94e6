namespace lanreRex.Translate.EntityFramework;

/// <summary>
/// Options for <see cref="AutoTranslateInterceptor"/>
/// </summary>
public class AutoTranslateOptions
{
    /// <summary>
    /// Default source language for auto-translation
    /// </summary>
    public required string DefaultSourceLanguage { get; set; }
    /// <summary>
    /// Optional callback to be invoked when a translation is completed.
    /// Provides entity, property name, original text, translated text, target language, and source language.
    /// </summary>
    /// <example>
    /// <code>
    /// options.OnTranslationCompleted = async (entity, propertyName, originalText, translatedText, targetLanguage, sourceLanguage) =>
    /// {
    ///     await using var scope = serviceProvider.CreateAsyncScope();
    ///     var db = scope.ServiceProvider.GetRequiredService&lt;ApplicationDbContext&gt;();
    ///     var entityId = GetEntityId(entity);
    ///     var tableName = entity.GetType().Name;
    ///
    ///     var existing = await db.Translations
    ///         .Where(t => t.EntityId == entityId &amp;&amp; t.PropertyName == propertyName &amp;&amp; t.CultureCode == targetLanguage)
    ///         .FirstOrDefaultAsync();
    ///
    ///     if (existing is null)
    ///     {
    ///         db.Translations.Add(new Translation { ... });
    ///         await db.SaveChangesAsync();
    ///     }
    /// };
    /// </code>
    /// </example>
    public Func<object, string, string, string, string, string, Task>? OnTranslationCompleted { get; set; }
    /// <summary>
    /// Optional callback to check if a translation already exists.
    /// Called before translation to skip unnecessary translation API calls.
    /// </summary>
    /// <example>
    /// <code>
    /// options.ShouldTranslate = async (entity, propertyName, originalText, targetLanguage) =>
    /// {
    ///     var entityId = GetEntityId(entity);
    ///     var tableName = entity.GetType().Name;
    ///
    ///     var existing = await db.Translations
    ///         .AnyAsync(t => t.TableName == tableName &amp;&amp; t.EntityId == entityId &amp;&amp; t.PropertyName == propertyName &amp;&amp; t.CultureCode == targetLanguage);
    ///
    ///     return !existing; // Only translate if doesn't exist
    /// };
    /// </code>
    /// </example>
    public Func<object, string, string, string, Task<bool>>? ShouldTranslate { get; set; }
    /// <summary>
    /// Optional callback to be invoked after each batch of translations is completed.
    /// Useful for performing bulk database operations after batch translation.
    /// </summary>
    /// <example>
    /// <code>
    /// options.OnBatchCompleted = async () =>
    /// {
    ///     await using var scope = serviceProvider.CreateAsyncScope();
    ///     var db = scope.ServiceProvider.GetRequiredService&lt;ApplicationDbContext&gt;();
    ///     db.Translations.AddRange(pendingTranslations);
    ///     await db.SaveChangesAsync();
    /// };
    /// </code>
    /// </example>
    public Func<Task>? OnBatchCompleted { get; set; }
    /// <summary>
    /// Batch size for processing entities (default: 10)
    /// </summary>
    public int BatchSize { get; set; } = 10;
    /// <summary>
    /// Optional provider for company-specific translation configuration.
    /// When set, translations will only be generated for enabled languages per company via the gateway.
    /// </summary>
    public ICompanyTranslationConfigurationProvider? CompanyConfigurationProvider { get; set; }
}
