/*
 * Translates string properties marked with AutoTranslateAttribute as part of EF Core's async save,
 * in two phases tied to one save. SavingChangesAsync scans the change tracker and stores the
 * matching entities in an instance field, together with the languages the company configuration
 * provider reports. SavedChangesAsync then expands each entity, property and language into
 * TranslationTask items, optionally filters them through ShouldTranslate, and sends them to the
 * translation provider grouped by language pair. Results go to the OnTranslationCompleted callback
 * and are not written back to the entity. The same instance must receive SavingChangesAsync before
 * SavedChangesAsync for any work to happen.
 */
namespace lanreRex.Translate.EntityFramework;

using Attributes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Reflection;

/// <summary>
/// EF Core interceptor that automatically translates properties marked with AutoTranslate attribute
/// </summary>
public class AutoTranslateInterceptor : SaveChangesInterceptor
{
    private readonly ILogger<AutoTranslateInterceptor> _logger;
    private readonly ITranslationProvider _translationProvider;
    private readonly string _defaultSourceLanguage;
    private readonly int _batchSize;
    /// <summary>
    /// Receives entity, property name, original text, translated text, target language and source
    /// language, in that order; it is the only way a translated text leaves this class.
    /// </summary>
    private readonly Func<object, string, string, string, string, string, Task>? _onTranslationCompleted;
    /// <summary>
    /// Receives entity, property name, original text and target language; returning false drops
    /// that task before any provider call.
    /// </summary>
    private readonly Func<object, string, string, string, Task<bool>>? _shouldTranslate;
    private readonly Func<Task>? _onBatchCompleted;
    private readonly ICompanyTranslationConfigurationProvider? _companyConfigProvider;

    // Cache for entities that need translation - stored in SavingChangesAsync, processed in SavedChangesAsync
    private List<EntityTranslationInfo>? _entitiesToTranslate;

    public AutoTranslateInterceptor(
        ITranslationProviderFactory translationProviderFactory,
        ILogger<AutoTranslateInterceptor> logger,
        AutoTranslateOptions options)
    {
        this._logger = logger;
        // The provider is resolved once here and reused for every save handled by this instance.
        this._translationProvider = translationProviderFactory.GetProvider();
        this._defaultSourceLanguage = options.DefaultSourceLanguage;
        this._batchSize = options.BatchSize;
        this._onTranslationCompleted = options.OnTranslationCompleted;
        this._shouldTranslate = options.ShouldTranslate;
        this._onBatchCompleted = options.OnBatchCompleted;
        this._companyConfigProvider = options.CompanyConfigurationProvider;
    }

    public override async ValueTask<InterceptionResult<int>> SavingChangesAsync(
        DbContextEventData eventData,
        InterceptionResult<int> result,
        CancellationToken cancellationToken = default)
    {
        // Without a context there is no change tracker to scan, so the stored list is left as it
        // was and the save continues unchanged.
        if (eventData.Context is null)
        {
            return await base.SavingChangesAsync(eventData, result, cancellationToken);
        }

        // Collect entities to translate BEFORE saving (while they're still in Added/Modified state)
        _entitiesToTranslate = await CollectEntitiesToTranslateAsync(eventData.Context);

        return await base.SavingChangesAsync(eventData, result, cancellationToken);
    }

    public override async ValueTask<int> SavedChangesAsync(
        SaveChangesCompletedEventData eventData,
        int result,
        CancellationToken cancellationToken = default)
    {
        // Translation starts only after the database write has finished. Provider errors are
        // caught per language group, but exceptions from ShouldTranslate or OnBatchCompleted
        // propagate from here with the rows already saved. An empty collected list is not cleared
        // and stays until the next SavingChangesAsync overwrites it.
        if (eventData.Context is not null && _entitiesToTranslate is not null && _entitiesToTranslate.Count > 0)
        {
            await TranslateCollectedEntitiesAsync(_entitiesToTranslate, cancellationToken);
            // Cleared so a later save on the same instance does not pick up entities from this
            // one.
            _entitiesToTranslate = null;
        }

        return await base.SavedChangesAsync(eventData, result, cancellationToken);
    }

    /// <summary>
    /// Collects all entities that have properties marked with AutoTranslate attribute,
    /// are in Added or Modified state, and have at least one non-empty property value.
    /// Fetches enabled languages from gateway BEFORE saving.
    /// </summary>
    private async Task<List<EntityTranslationInfo>> CollectEntitiesToTranslateAsync(DbContext context)
    {
        // Fetch enabled languages from gateway NOW while entities are still in Added/Modified state
        var companyId = _companyConfigProvider?.GetCurrentCompanyId();
        // Stays null when no company configuration provider is set;
        // TranslateCollectedEntitiesAsync skips entities whose language list is null, so in that
        // setup no tasks are created.
        List<string>? enabledLanguages = null;

        if (_companyConfigProvider is not null)
        {
            // With a provider but no current company, nothing is collected and the save goes ahead
            // without translation.
            if (companyId is null)
            {
                return new List<EntityTranslationInfo>();
            }

            enabledLanguages = await _companyConfigProvider.GetEnabledLanguagesAsync(companyId.Value);
            // An empty language list likewise ends collection before the change tracker is
            // scanned.
            if (enabledLanguages.Count is 0)
            {
                return new List<EntityTranslationInfo>();
            }
        }

        // This scan has to happen before the save, because once EF Core accepts the changes the
        // entries become Unchanged and can no longer be told apart.
        var entries = context.ChangeTracker.Entries()
            .Where(e => e.State is EntityState.Added or EntityState.Modified)
            .ToList();

        if (entries.Count is 0)
        {
            return new List<EntityTranslationInfo>();
        }

        var entitiesToTranslate = new List<EntityTranslationInfo>();

        foreach (var entry in entries)
        {
            // The runtime type is the cache key, so a derived entity gets its own entry, built
            // from its public properties including inherited ones.
            var entityType = entry.Entity.GetType();

            // Get cached properties for this entity type
            var translatableProperties = PropertyCache.GetOrAdd(entityType, type =>
                type.GetProperties()
                    .Where(p => p.PropertyType == typeof(string) &&
                               p.GetCustomAttribute<AutoTranslateAttribute>() is not null)
                    .Select(p => new PropertyTranslationInfo
                    {
                        Property = p,
                        SourceLanguage = p.GetCustomAttribute<AutoTranslateAttribute>()!.SourceLanguage ??
                                        _defaultSourceLanguage
                    })
                    .ToList());

            // Types without marked string properties are cached as an empty list, so later saves
            // skip them without reflection.
            if (translatableProperties.Count == 0)
            {
                continue;
            }

            // This only checks that at least one value is non-blank; blank properties of a kept
            // entity are filtered again, one by one, when tasks are built.
            var hasNonEmptyProperty = translatableProperties.Any(prop =>
            {
                var value = prop.Property.GetValue(entry.Entity) as string;
                return !string.IsNullOrWhiteSpace(value);
            });

            if (!hasNonEmptyProperty)
            {
                continue;
            }

            // The entity reference is stored, not its values, so the texts that get translated are
            // the ones the properties hold after the save completes.
            entitiesToTranslate.Add(new EntityTranslationInfo
            {
                Entity = entry.Entity,
                Properties = translatableProperties,
                EnabledLanguages = enabledLanguages
            });
        }

        return entitiesToTranslate;
    }

    /// <summary>
    /// Static and shared by all instances. A property without an explicit language gets the
    /// _defaultSourceLanguage of whichever instance first cached that type, and later instances
    /// reuse that value.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, List<PropertyTranslationInfo>> PropertyCache = new();

    private async Task TranslateCollectedEntitiesAsync(List<EntityTranslationInfo> entitiesToTranslate, CancellationToken cancellationToken)
    {
        if (entitiesToTranslate.Count == 0)
        {
            return;
        }

        // Create translation tasks for all entities and properties
        int totalTasks = entitiesToTranslate.Sum(e => e.Properties.Count * (e.EnabledLanguages?.Count ?? 1));
        // The capacity is only an estimate: a null language list counts as one per property
        // although it yields no tasks, and blank properties are counted too. Example: 2 entities,
        // each with 2 marked properties and 3 languages, give 2 × 2 × 3 = 12.
        var translationTasks = new List<TranslationTask>(totalTasks);

        foreach (var entity in entitiesToTranslate)
        {
            foreach (var prop in entity.Properties)
            {
                var propertyValue = prop.Property.GetValue(entity.Entity) as string;
                if (string.IsNullOrWhiteSpace(propertyValue))
                {
                    continue;
                }

                if (entity.EnabledLanguages is null)
                {
                    continue;
                }

                // Each non-blank property yields one task per enabled language, so 2 properties
                // and 3 languages give 6 tasks for one entity.
                foreach (var targetLanguage in entity.EnabledLanguages)
                {
                    var task = new TranslationTask
                    {
                        Entity = entity.Entity,
                        PropertyName = prop.Property.Name,
                        OriginalText = propertyValue,
                        TargetLanguage = targetLanguage,
                        SourceLanguage = prop.SourceLanguage,
                    };

                    translationTasks.Add(task);
                }
            }
        }

        if (translationTasks.Count == 0)
        {
            return;
        }

        // Filter tasks that need translation (if ShouldTranslate is provided)
        List<TranslationTask> tasksToTranslate;
        // The predicate is awaited one task at a time, and all of these calls happen before any
        // translation request.
        if (_shouldTranslate is not null)
        {
            tasksToTranslate = new List<TranslationTask>();
            foreach (var task in translationTasks)
            {
                if (await _shouldTranslate(
                    task.Entity,
                    task.PropertyName,
                    task.OriginalText,
                    task.TargetLanguage))
                {
                    tasksToTranslate.Add(task);
                }
            }

            // When every task is filtered out, neither the provider nor OnBatchCompleted is
            // called.
            if (tasksToTranslate.Count == 0)
            {
                this._logger.LogDebug("All translations already exist, skipping translation API calls");
                return; // All translations already exist
            }

            this._logger.LogDebug("Need to translate {Count} items out of {Total} total", tasksToTranslate.Count, translationTasks.Count);
        }
        else
        {
            tasksToTranslate = translationTasks;
        }

        // Process in batches
        var batches = tasksToTranslate.Chunk(_batchSize);

        // Chunk splits the tasks in creation order into arrays of _batchSize; with 24 tasks and
        // the default of 10 the batches hold 10, 10 and 4. A batch size below 1 makes Chunk throw
        // ArgumentOutOfRangeException.
        foreach (var batch in batches)
        {
            // Group by (TargetLanguage, SourceLanguage) tuple for batch translation
            var languageGroups = batch.GroupBy(t => (t.TargetLanguage, t.SourceLanguage)).ToList();

            // Grouping inside each batch means one provider call per distinct pair of target and
            // source language in that batch; a batch that spans two target languages makes two
            // calls.
            foreach (var group in languageGroups)
            {
                try
                {
                    var texts = group.Select(t => t.OriginalText).ToList();
                    var targetLanguage = group.Key.Item1;
                    var sourceLanguage = group.Key.Item2;

                    // Only the texts are sent. The returned dictionary is keyed by original text,
                    // so duplicate texts in a group share one translation, and a text missing from
                    // the result is skipped without a callback.
                    var translationResults = await _translationProvider.TranslateBatchAsync(
                        texts,
                        targetLanguage,
                        sourceLanguage,
                        cancellationToken);

                    // Apply translations and save via callback
                    foreach (var task in group)
                    {
                        if (translationResults.TryGetValue(task.OriginalText, out var translatedText))
                        {
                            task.TranslatedText = translatedText;

                            if (_onTranslationCompleted is not null)
                            {
                                await _onTranslationCompleted(
                                task.Entity,
                                task.PropertyName,
                                task.OriginalText,
                                translatedText,
                                task.TargetLanguage,
                                task.SourceLanguage);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in one language group, including an exception thrown by
                    // OnTranslationCompleted, is logged and the loop moves on to the next group.
                    // Callbacks already made for other groups are not undone.
                    _logger.LogError(ex,
                        "Failed to translate batch for target language {TargetLanguage}, source language {SourceLanguage}",
                        group.Key.Item1,
                        group.Key.Item2);
                }
            }
        }

        // Runs once after all batches, not after each one, and it also runs when some groups
        // failed.
        if (_onBatchCompleted is not null)
        {
            await _onBatchCompleted();
        }
    }

    /// <summary>
    /// Information about a property that needs translation
    /// </summary>
    private class PropertyTranslationInfo
    {
        public required PropertyInfo Property { get; init; }
        public required string SourceLanguage { get; init; }
    }

    /// <summary>
    /// Information about an entity that needs translation with its enabled languages pre-fetched
    /// </summary>
    private class EntityTranslationInfo
    {
        public required object Entity { get; init; }
        public required List<PropertyTranslationInfo> Properties { get; init; }
        public required List<string>? EnabledLanguages { get; init; }
    }
}
