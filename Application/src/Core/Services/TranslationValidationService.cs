/*
 * Checks a company's translatable texts against the stored translations and fills the gaps through
 * a translation provider. ValidateTranslationsForCompanyAsync runs its steps in a fixed sequence:
 * built-in system strings first, then stored Translation rows with empty language columns, then
 * every domain type that reflection finds with [AutoTranslate] string properties. Each step pages
 * through its source, asks TranslationEntityHandler whether a text still needs a target language,
 * queues the misses per language and sends them in batches through TranslateBatchAsync. Results
 * are written back through the handler, or directly through the context for stored rows. All steps
 * add their counts and error messages to one shared TranslationValidationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Domain;
using Application.Core.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using lanreRex.Translate;
using lanreRex.Translate.Attributes;
using lanreRex.Translate.EntityFramework;

namespace Application.Core.Services;

/// <summary>
/// All per-run data lives in local variables and in the result object; the fields hold only the
/// injected services and the configured source language.
/// </summary>
public class TranslationValidationService : ITranslationValidationService
{
    private readonly IAppDbContext _context;
    private readonly ITranslationProviderFactory _translationProviderFactory;
    private readonly TranslationEntityHandler _translationHandler;
    private readonly ILogger<TranslationValidationService> _logger;
    /// <summary>
    /// Null means no source language is passed to the provider or the handler; the start log then
    /// shows it as auto-detect.
    /// </summary>
    private readonly string? _defaultSourceLanguage;
    /// <summary>
    /// Page size for every database read: each query takes at most 50 rows, and paging stops as
    /// soon as a page comes back shorter than that.
    /// </summary>
    private const int BatchSize = 50;
    /// <summary>
    /// The threshold is counted over all languages together: with five languages and 20 queued
    /// texts each, the sum reaches 100 and the whole dictionary is sent.
    /// </summary>
    private const int TranslationBatchSize = 100; // Batch translation API calls

    public TranslationValidationService(
        IAppDbContext context,
        ITranslationProviderFactory translationProviderFactory,
        TranslationEntityHandler translationHandler,
        ILogger<TranslationValidationService> logger,
        IOptions<AutoTranslateOptions> autoTranslateOptions)
    {
        _context = context;
        _translationProviderFactory = translationProviderFactory;
        _translationHandler = translationHandler;
        _logger = logger;
        // The options value is read once here, so the source language stays fixed for the lifetime
        // of this instance.
        _defaultSourceLanguage = autoTranslateOptions.Value.DefaultSourceLanguage;
    }

    /// <summary>
    /// Returns an empty result when translation is off or no language is enabled. Otherwise each of
    /// the 2 + N steps runs in its own try/catch, so a failing step only adds a message to Errors
    /// and the next step still runs.
    /// </summary>
    public async Task<TranslationValidationResult> ValidateTranslationsForCompanyAsync(
        Domain.Company company,
        IProgress<TranslationValidationProgress>? progress = null,
        CancellationToken cancellationToken = default)
    {
        if (company == null)
            throw new ArgumentNullException(nameof(company));

        if (!company.CanTranslate())
        {
            _logger.LogInformation("Translation is disabled for company {CompanyName} (ID: {CompanyId})", company.Name, company.Id);
            return new TranslationValidationResult();
        }

        _logger.LogInformation(
            "Starting translation validation for company {CompanyName} (ID: {CompanyId}), source language: {SourceLanguage}",
            company.Name, company.Id, _defaultSourceLanguage ?? "auto-detect");

        // Scopes the shared handler to this company before any ShouldTranslateAsync or
        // HandleTranslationAsync call, since every step below goes through this same handler.
        _translationHandler.SetCompanyContext(company.Id);

        var result = new TranslationValidationResult();

        // Get enabled target languages
        var enabledLanguages = GetEnabledLanguages(company);
        // An empty language list ends the run here, before any step runs and before the flush.
        if (enabledLanguages.Count == 0)
        {
            _logger.LogWarning("No target languages enabled for company {CompanyName}", company.Name);
            return result;
        }

        _logger.LogInformation("Target languages: {Languages}", string.Join(", ", enabledLanguages));

        // Discover all entity types with [AutoTranslate] properties
        var entityTypesWithAutoTranslate = DiscoverEntityTypesWithAutoTranslate();

        // Calculate total steps: system strings + existing translations + entity types
        var totalSteps = 2 + entityTypesWithAutoTranslate.Count;
        // Worked example: with seven discovered types totalSteps is 9, so system strings report
        // step 1, existing translations step 2 and the types steps 3 to 9. currentStep is raised
        // before each try, so a failing step still uses its own number.
        var currentStep = 0;

        // Process system strings (strings from frontend not stored in database)
        try
        {
            currentStep++;
            await ProcessSystemStringsAsync(company, enabledLanguages, result, progress, currentStep, totalSteps, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error processing system strings");
            result.Errors.Add($"System strings processing error: {ex.Message}");
        }

        // Process existing translations with missing language fields
        try
        {
            currentStep++;
            await ProcessExistingTranslationsAsync(company, enabledLanguages, result, progress, currentStep, totalSteps, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error processing existing translations");
            result.Errors.Add($"Existing translations processing error: {ex.Message}");
        }

        // Process each discovered entity type
        foreach (var entityTypeInfo in entityTypesWithAutoTranslate)
        {
            currentStep++;
            try
            {
                await ProcessEntityTypeAsync(entityTypeInfo, company, enabledLanguages, result, progress, currentStep, totalSteps, cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error processing entity type {EntityType}", entityTypeInfo.EntityType.Name);
                result.Errors.Add($"{entityTypeInfo.EntityType.Name}: {ex.Message}");
            }
        }

        // Flush any remaining translation changes
        await _translationHandler.FlushChangesAsync();

        // Dispose the translation handler to unregister the save hook and prevent entities from holding references
        _translationHandler.Dispose();

        // These counters are totals across all steps; TotalEntitiesScanned grows only in the
        // entity-type step.
        _logger.LogInformation(
            "Translation validation completed for company {CompanyName}. Scanned: {Scanned} entities, Found: {Found} texts, Created: {Created} translations, Skipped: {Skipped}",
            company.Name, result.TotalEntitiesScanned, result.TotalTextsFound, result.TranslationsCreated, result.TranslationsSkipped);

        return result;
    }

    /// <summary>
    /// Maps the company's per-language flags to target codes in the fixed order en, de, pl, ru, uk.
    /// The Ua flag yields "uk", which is the code the existing-translations switch also expects.
    /// This order decides the order in which languages are checked and queued.
    /// </summary>
    private List<string> GetEnabledLanguages(Domain.Company company)
    {
        var languages = new List<string>();
        if (company.CanTranslateEn) languages.Add("en");
        if (company.CanTranslateDe) languages.Add("de");
        if (company.CanTranslatePl) languages.Add("pl");
        if (company.CanTranslateRu) languages.Add("ru");
        if (company.CanTranslateUa) languages.Add("uk");
        return languages;
    }

    /// <summary>
    /// Discovers all entity types in Domain namespace with [AutoTranslate] attributes
    /// using reflection, automatically detecting all translatable properties from attributes
    /// </summary>
    private List<EntityTypeInfo> DiscoverEntityTypesWithAutoTranslate()
    {
        var result = new List<EntityTypeInfo>();

        // Get all types from Domain namespace
        var domainAssembly = typeof(Domain.Company).Assembly;
        // Only the assembly that holds Domain.Company is scanned. The namespace test is a plain
        // prefix match, so any namespace starting with "Domain" qualifies, and abstract classes,
        // interfaces and structs are dropped.
        var allTypes = domainAssembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && t.Namespace != null && t.Namespace.StartsWith("Domain"))
            .ToList();

        // GetProperties uses the default binding, so only public properties, inherited ones
        // included, are seen. A property must be typed exactly as string; one carrying the
        // attribute with another type is ignored.
        foreach (var entityType in allTypes)
        {
            // Find all string properties with [AutoTranslate] attribute
            var autoTranslateProperties = entityType.GetProperties()
                .Where(p => p.PropertyType == typeof(string) && p.GetCustomAttribute<AutoTranslateAttribute>() != null)
                .ToList();

            // Types without a qualifying property are left out entirely, so they add no step to
            // the progress total.
            if (autoTranslateProperties.Count > 0)
            {
                result.Add(new EntityTypeInfo
                {
                    EntityType = entityType,
                    Properties = autoTranslateProperties
                });
                _logger.LogDebug("Discovered entity type {EntityType} with {PropertyCount} translatable properties: {Properties}",
                    entityType.Name, autoTranslateProperties.Count, string.Join(", ", autoTranslateProperties.Select(p => p.Name)));
            }
        }

        _logger.LogInformation("Discovered {Count} entity types with [AutoTranslate] attributes", result.Count);
        return result;
    }

    /// <summary>
    /// Pages through one entity type's rows for the company and collects the texts that need
    /// translation into a per-language batch. The batch is sent whenever it reaches the threshold
    /// and once more at the end. validatedTexts and translationBatch live only for this type, so
    /// duplicate detection does not span types.
    /// </summary>
    private async Task ProcessEntityTypeAsync(
        EntityTypeInfo entityTypeInfo,
        Domain.Company company,
        List<string> enabledLanguages,
        TranslationValidationResult result,
        IProgress<TranslationValidationProgress>? progress,
        int currentStep,
        int totalSteps,
        CancellationToken cancellationToken)
    {
        var entityType = entityTypeInfo.EntityType;

        _logger.LogInformation("Processing entity type: {EntityType}", entityType.Name);

        // This first report shows running totals from the earlier steps, since no row of this type
        // has been read yet.
        progress?.Report(new TranslationValidationProgress
        {
            CurrentStep = currentStep,
            TotalSteps = totalSteps,
            CurrentEntityType = entityType.Name,
            ProcessedCount = result.TotalEntitiesScanned,
            CreatedCount = result.TranslationsCreated
        });

        // Find the DbSet property
        var dbSetProperty = _context.GetType().GetProperties()
            .FirstOrDefault(p => p.PropertyType.IsGenericType &&
                                 p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>) &&
                                 p.PropertyType.GetGenericArguments()[0] == entityType);

        // The set is the public property on the context's runtime class whose type is exactly
        // DbSet of this entity type. A type without such a property returns here, is not added to
        // EntityTypesProcessed, and still counts toward totalSteps.
        if (dbSetProperty == null)
        {
            _logger.LogWarning("No DbSet found for entity type {EntityType}", entityType.Name);
            return;
        }

        var dbSet = dbSetProperty.GetValue(_context);
        if (dbSet == null)
        {
            _logger.LogWarning("DbSet is null for entity type {EntityType}", entityType.Name);
            return;
        }

        // Apply CompanyId filter
        IQueryable<object> queryable = (IQueryable<object>)dbSet;

        // Filter by CompanyId
        var companyIdProperty = entityType.GetProperty("CompanyId");
        // The company filter is added only when CompanyId has type Guid. A nullable Guid or any
        // other type leaves the query without it, and only the entity-specific filters below can
        // narrow it.
        if (companyIdProperty != null && companyIdProperty.PropertyType == typeof(Guid))
        {
            // Builds e => e.CompanyId == company.Id for the runtime type, because no compile-time
            // generic argument is available for the Where call.
            var parameter = Expression.Parameter(entityType, "e");
            var property = Expression.Property(parameter, companyIdProperty);
            var constant = Expression.Constant(company.Id);
            var equality = Expression.Equal(property, constant);
            var lambda = Expression.Lambda(equality, parameter);

            // Queryable.Where is closed over the runtime type through reflection. The query passed
            // in is the DbSet itself, which implements the typed IQueryable, so the generic call
            // accepts it.
            var whereMethod = typeof(Queryable).GetMethods()
                .First(m => m.Name == "Where" && m.GetParameters().Length == 2)
                .MakeGenericMethod(entityType);

            // Invoke returns the typed query, which can be viewed again as IQueryable<object>
            // because IQueryable is covariant for reference types.
            queryable = (IQueryable<object>)whereMethod.Invoke(null, new object[] { queryable, lambda })!;
            _logger.LogDebug("Filtering {EntityType} by CompanyId: {CompanyId}", entityType.Name, company.Id);
        }

        // Order by Id before the entity-specific filters so that offset paging stays stable
        queryable = OrderByIdIfPresent(queryable, entityType);

        // Apply specific query filters for certain entity types
        queryable = ApplyEntitySpecificQueryFilters(queryable, entityType, company.Id);

        // Store all collected translations in batches
        var skip = 0;
        // Counts rows of this type only, while result.TotalEntitiesScanned keeps running across
        // all types.
        var processedCount = 0;
        // Maps each language code to the requests queued since the last send.
        var translationBatch = new Dictionary<string, List<TranslationRequest>>();
        // The key includes the type and property name. The same text in two properties is
        // therefore checked twice, but the same text in the same property of another row is not
        // checked again.
        var validatedTexts = new HashSet<string>(); // Track text+language validations

        // Example: 120 matching rows come back in pages of 50, 50 and 20, and the short third page
        // ends the loop without a fourth query. Exactly 100 rows need a third query, which returns
        // nothing and ends the loop.
        while (true)
        {
            // Offset paging over a query ordered by Id where the type has one. It uses
            // AsNoTracking, so the entities handed to the handler are detached copies.
            var entities = await queryable
                .Skip(skip)
                .Take(BatchSize)
                .AsNoTracking()
                .ToListAsync(cancellationToken);

            if (entities.Count == 0)
                break;

            foreach (var entity in entities)
            {
                // Calls ShouldTranslateAsync on the detached entity and appends each miss to
                // translationBatch; the provider is not called here.
                await CollectTranslationsForEntityAsync(
                    entity,
                    entityTypeInfo.Properties,
                    enabledLanguages,
                    translationBatch,
                    validatedTexts,
                    result);

                processedCount++;
                result.TotalEntitiesScanned++;

                // Flush batch when it's large enough
                if (translationBatch.Values.Sum(list => list.Count) >= TranslationBatchSize)
                {
                    // Sending after each entity keeps the batch near the threshold. Clear is
                    // needed because ProcessTranslationBatchAsync leaves the dictionary filled;
                    // without it the same requests would be sent again at the next send.
                    await ProcessTranslationBatchAsync(translationBatch, result, cancellationToken);
                    translationBatch.Clear();
                }

                // Progress is reported only on every tenth row of this type, such as rows 10, 20
                // and 30.
                if (processedCount % 10 == 0 && progress != null)
                {
                    progress.Report(new TranslationValidationProgress
                    {
                        CurrentStep = currentStep,
                        TotalSteps = totalSteps,
                        CurrentEntityType = entityType.Name,
                        ProcessedCount = result.TotalEntitiesScanned,
                        CreatedCount = result.TranslationsCreated
                    });
                }
            }

            skip += BatchSize;

            if (entities.Count < BatchSize)
                break;
        }

        // Process remaining batch
        if (translationBatch.Count > 0)
        {
            await ProcessTranslationBatchAsync(translationBatch, result, cancellationToken);
        }

        // A type with 42 rows adds its name followed by "(42)"; types that return early above add
        // nothing.
        result.EntityTypesProcessed.Add($"{entityType.Name} ({processedCount})");
        _logger.LogDebug("Processed {Count} entities of type {EntityType}", processedCount, entityType.Name);
    }

    /// <summary>
    /// Applies entity-specific query filters for translation validation.
    /// This ensures that only entities actually in use by the company are processed.
    /// </summary>
    private IQueryable<object> ApplyEntitySpecificQueryFilters(
        IQueryable<object> queryable,
        Type entityType,
        Guid companyId)
    {
        // HrComponentModel - only process those used by the company's contacts, grouped elements or salary configuration
        if (entityType == typeof(Domain.HrComponentModel))
        {
            // The lambdas read the context's other sets, so EF Core turns them into subqueries of
            // the same SQL statement. The cast to the concrete type lets the lambda use typed
            // members, and the final Cast<object> restores the shape the paging loop expects.
            var hrComponentModelQuery = queryable.Cast<Domain.HrComponentModel>();
            // A model passes if any one of the three branches matches, and each branch also checks
            // the company through the related model. The int? cast matches the nullable
            // HrComponentId foreign key so the comparison type-checks.
            return hrComponentModelQuery.Where(m =>
                // Include if it is used directly by a contact of the company
                _context.HrComponentContact.Any(c =>
                    c.HrComponentModelId == m.Id &&
                    c.HrComponentModel.CompanyId == companyId)
                ||
                // OR if it is an attribute of a grouped element used by a contact of the company
                _context.HrAttributeToElement
                    .Where(a => a.AttributeId == m.Id)
                    .Any(a => _context.HrComponentContact.Any(c =>
                        c.HrComponentModelId == a.GroupedElementId &&
                        c.HrComponentModel.CompanyId == companyId))
                ||
                // OR if it has related SalaryConfigurationColumnElement
                _context.SalaryConfigurationColumnElements.Any(e => e.HrComponentId == (int?)m.Id &&
                    e.HrComponent.CompanyId == companyId))
            .Cast<object>();
        }

        // HrComponentUserValue - only process those with TranslateValues=true
        if (entityType == typeof(Domain.HrComponentUserValue))
        {
            var userValueQuery = queryable.Cast<Domain.HrComponentUserValue>();
            // Keeps only values whose owning model, reached from the value through its user
            // record, has TranslateValues set and belongs to the company.
            return userValueQuery.Where(v => v.HrComponentUser.HrComponentModel.TranslateValues && v.HrComponentUser.HrComponentModel.CompanyId == companyId)
                                 .Cast<object>();
        }

        // HrComponentDictionaryValue - only process those whose HrComponentUserValue has TranslateValues=true
        if (entityType == typeof(Domain.HrComponentDictionaryValue))
        {
            var dictionaryValueQuery = queryable.Cast<Domain.HrComponentDictionaryValue>();
            // Keeps a dictionary value when at least one user value refers to it through a company
            // model with TranslateValues set. The int? cast matches the nullable foreign key on
            // the user value.
            return dictionaryValueQuery.Where(dv =>
                _context.HrComponentUserValue.Any(uv =>
                    uv.HrComponentDictionaryValueId == (int?)dv.Id &&
                    uv.HrComponentUser.HrComponentModel.TranslateValues &&
                    uv.HrComponentUser.HrComponentModel.CompanyId == companyId))
                .Cast<object>();
        }

        // Application - only process those whose category is active and belongs to the company
        if (entityType == typeof(Domain.Application))
        {
            var applicationQuery = queryable.Cast<Domain.Application>();
            // Applications whose category is inactive, missing or owned by another company are
            // left out.
            return applicationQuery.Where(a =>
                _context.ApplicationCategories.Any(c =>
                    c.Id == a.CategoryId &&
                    c.Active &&
                    c.CompanyId == companyId))
                .Cast<object>();
        }

        // Any other type comes back unchanged, so only the CompanyId filter, where one was added,
        // and the Id ordering apply to it.
        return queryable;
    }

    /// <summary>
    /// Checks the built-in string list against the store, passing the Company itself as the entity
    /// for both the check and the save, so these strings are handled in the company's scope. The
    /// batch and validatedTexts are local to this step.
    /// </summary>
    private async Task ProcessSystemStringsAsync(
        Domain.Company company,
        List<string> enabledLanguages,
        TranslationValidationResult result,
        IProgress<TranslationValidationProgress>? progress,
        int currentStep,
        int totalSteps,
        CancellationToken cancellationToken)
    {
        _logger.LogInformation("Processing system strings for translation");

        var systemStrings = TranslatableSystemStrings.GetAllSystemStrings();
        _logger.LogInformation("Found {Count} system strings to validate", systemStrings.Count);

        progress?.Report(new TranslationValidationProgress
        {
            CurrentStep = currentStep,
            TotalSteps = totalSteps,
            CurrentEntityType = "SystemStrings",
            ProcessedCount = result.TotalEntitiesScanned,
            CreatedCount = result.TranslationsCreated
        });

        var translationBatch = new Dictionary<string, List<TranslationRequest>>();
        var validatedTexts = new HashSet<string>();
        var systemStringEntity = company; // Use Company as the source entity for SystemStrings
        var processedStringsCount = 0;

        foreach (var text in systemStrings)
        {
            // Blank entries are skipped before any counting, so they add nothing to
            // TotalTextsFound or to processedStringsCount.
            if (string.IsNullOrWhiteSpace(text))
                continue;

            // Counted once per non-blank entry in the list, however many languages are enabled.
            result.TotalTextsFound++;

            foreach (var targetLanguage in enabledLanguages)
            {
                try
                {
                    // Check if we've already validated this text+language combination
                    var validationKey = $"SystemStrings|{text}|{targetLanguage}";
                    // A text that appears twice in the list hits this key on its second pass and
                    // is counted as skipped without a second lookup.
                    if (validatedTexts.Contains(validationKey))
                    {
                        result.TranslationsSkipped++;
                        continue;
                    }

                    var needsTranslation = await _translationHandler.ShouldTranslateAsync(
                        systemStringEntity,
                        text,
                        targetLanguage);

                    // The key is recorded only after ShouldTranslateAsync returns. If the check
                    // throws, the key stays absent and a repeated text is checked again.
                    validatedTexts.Add(validationKey);

                    if (needsTranslation)
                    {
                        if (!translationBatch.ContainsKey(targetLanguage))
                        {
                            translationBatch[targetLanguage] = new List<TranslationRequest>();
                        }

                        // PropertyName is a fixed marker here because system strings have no
                        // source property.
                        translationBatch[targetLanguage].Add(new TranslationRequest
                        {
                            Entity = systemStringEntity,
                            PropertyName = "SystemString",
                            Text = text,
                            TargetLanguage = targetLanguage
                        });
                    }
                    else
                    {
                        result.TranslationsSkipped++;
                    }
                }
                catch (Exception ex)
                {
                    // The log shows at most the first 50 characters, while the Errors entry keeps
                    // the full text.
                    _logger.LogError(ex,
                        "Error checking translation for system string '{Text}' to {Language}",
                        text[..Math.Min(50, text.Length)],
                        targetLanguage);
                    result.Errors.Add($"System string translation check error for '{text}' to {targetLanguage}: {ex.Message}");
                }
            }

            // Flush batch when it's large enough
            if (translationBatch.Values.Sum(list => list.Count) >= TranslationBatchSize)
            {
                // This check runs after all languages of a string are done. For example, with five
                // languages and every string missing, the twentieth string brings the sum to 100
                // and triggers a send.
                await ProcessTranslationBatchAsync(translationBatch, result, cancellationToken);
                translationBatch.Clear();
            }

            processedStringsCount++;
            // Reports after every fifth counted string. The label shows the position against the
            // full list size, which includes blank entries.
            if (processedStringsCount % 5 == 0 && progress != null)
            {
                progress.Report(new TranslationValidationProgress
                {
                    CurrentStep = currentStep,
                    TotalSteps = totalSteps,
                    CurrentEntityType = $"SystemStrings ({processedStringsCount}/{systemStrings.Count})",
                    ProcessedCount = result.TotalEntitiesScanned,
                    CreatedCount = result.TranslationsCreated
                });
            }
        }

        // Process remaining batch
        if (translationBatch.Count > 0)
        {
            await ProcessTranslationBatchAsync(translationBatch, result, cancellationToken);
        }

        // Report completion
        progress?.Report(new TranslationValidationProgress
        {
            CurrentStep = currentStep,
            TotalSteps = totalSteps,
            CurrentEntityType = $"SystemStrings (Complete: {systemStrings.Count})",
            ProcessedCount = result.TotalEntitiesScanned,
            CreatedCount = result.TranslationsCreated
        });

        // The recorded count is the size of the list, blank entries included.
        result.EntityTypesProcessed.Add($"SystemStrings ({systemStrings.Count})");
        _logger.LogInformation("Processed {Count} system strings", systemStrings.Count);
    }

    /// <summary>
    /// Processes existing translations that have a Key and Original field but are missing translations in some languages.
    /// This ensures that existing translations get translated to all enabled languages.
    /// </summary>
    private async Task ProcessExistingTranslationsAsync(
        Domain.Company company,
        List<string> enabledLanguages,
        TranslationValidationResult result,
        IProgress<TranslationValidationProgress>? progress,
        int currentStep,
        int totalSteps,
        CancellationToken cancellationToken)
    {
        _logger.LogInformation("Processing existing translations with missing language fields");
        // Get all companies that might have translations to fix
        // This ensures that if we have translations created by in-request entity saves
        // for the administration company, we also translate existing ones
        var companyIdsToProcess = new List<Guid> { company.Id };
        
        // Always include the administration company
        var translationCompanyId = await _context.Companies
            .AsNoTracking()
            .Where(c => c.Shortcut == "Administracja")
            .Select(c => new { c.Id })
            .FirstOrDefaultAsync(cancellationToken);
        
        // The lookup takes the first company whose Shortcut equals the fixed literal. When none
        // exists, or it is the company being validated, only one company id is processed.
        if (translationCompanyId != null && translationCompanyId.Id != company.Id)
        {
            companyIdsToProcess.Add(translationCompanyId.Id);
        }

        _logger.LogInformation("Processing existing translations for {Count} companies", companyIdsToProcess.Count);

        progress?.Report(new TranslationValidationProgress
        {
            CurrentStep = currentStep,
            TotalSteps = totalSteps,
            CurrentEntityType = "ExistingTranslations",
            ProcessedCount = result.TotalEntitiesScanned,
            CreatedCount = result.TranslationsCreated
        });

        // Here each batch entry holds the tracked Translation row and its Key, because results are
        // written straight onto the row rather than through the handler.
        var translationBatch = new Dictionary<string, List<(Domain.Translations.Translation translation, string text)>>();
        var processedCount = 0;
        var skip = 0;

        while (true)
        {
            // No AsNoTracking here: the rows must stay tracked so that the assignments in
            // ProcessExistingTranslationBatchAsync are saved by SaveChangesAsync. Filling language
            // columns does not touch CompanyId, so the filtered, Id-ordered pages do not shift
            // between reads.
            var translations = await OrderByIdIfPresent(
                    _context.Translations.Where(t => companyIdsToProcess.Contains(t.CompanyId)),
                    typeof(Domain.Translations.Translation))
                .Skip(skip)
                .Take(BatchSize)
                .ToListAsync(cancellationToken);

            if (translations.Count == 0)
                break;

            foreach (var translation in translations)
            {
                // Check each enabled language to see if it's missing
                foreach (var targetLanguage in enabledLanguages)
                {
                    var needsTranslation = false;

                    // The codes from GetEnabledLanguages are already lower case. Any other code
                    // falls to default and is treated as needing no work.
                    switch (targetLanguage.ToLower())
                    {
                        case "pl":
                            needsTranslation = string.IsNullOrWhiteSpace(translation.Polish);
                            break;
                        case "en":
                            needsTranslation = string.IsNullOrWhiteSpace(translation.English);
                            break;
                        case "de":
                            needsTranslation = string.IsNullOrWhiteSpace(translation.Deutsch);
                            break;
                        case "ru":
                            needsTranslation = string.IsNullOrWhiteSpace(translation.Russian);
                            break;
                        case "uk":
                            needsTranslation = string.IsNullOrWhiteSpace(translation.Ukrainian);
                            break;
                        default:
                            needsTranslation = false;
                            break;
                    }

                    if (needsTranslation)
                    {
                        if (!translationBatch.ContainsKey(targetLanguage))
                        {
                            translationBatch[targetLanguage] = new List<(Domain.Translations.Translation translation, string text)>();
                        }

                        // The Key is the text sent for translation, not any language column that
                        // is already filled.
                        translationBatch[targetLanguage].Add((translation, translation.Key));
                        // Unlike the other steps, TotalTextsFound grows once per missing language
                        // here, so a row missing three languages adds 3.
                        result.TotalTextsFound++;
                    }
                    else
                    {
                        // Each filled column counts as one skip, so a row with two filled enabled
                        // languages adds 2.
                        result.TranslationsSkipped++;
                    }
                }

                // processedCount counts rows; this step never changes TotalEntitiesScanned.
                processedCount++;

                // Flush batch when it's large enough
                if (translationBatch.Values.Sum(list => list.Count) >= TranslationBatchSize)
                {
                    // Uses the same threshold as the other steps, and Clear drops the sent entries
                    // so they are not sent again.
                    await ProcessExistingTranslationBatchAsync(translationBatch, result, cancellationToken);
                    translationBatch.Clear();
                }

                if (processedCount % 10 == 0 && progress != null)
                {
                    progress.Report(new TranslationValidationProgress
                    {
                        CurrentStep = currentStep,
                        TotalSteps = totalSteps,
                        CurrentEntityType = $"ExistingTranslations ({processedCount})",
                        ProcessedCount = result.TotalEntitiesScanned,
                        CreatedCount = result.TranslationsCreated
                    });
                }
            }

            skip += BatchSize;

            if (translations.Count < BatchSize)
                break;
        }

        // Process remaining batch
        if (translationBatch.Count > 0)
        {
            await ProcessExistingTranslationBatchAsync(translationBatch, result, cancellationToken);
        }

        // Report completion
        progress?.Report(new TranslationValidationProgress
        {
            CurrentStep = currentStep,
            TotalSteps = totalSteps,
            CurrentEntityType = $"ExistingTranslations (Complete: {processedCount})",
            ProcessedCount = result.TotalEntitiesScanned,
            CreatedCount = result.TranslationsCreated
        });

        result.EntityTypesProcessed.Add($"ExistingTranslations ({processedCount})");
        _logger.LogInformation("Processed {Count} existing translations", processedCount);
    }

    /// <summary>
    /// Processes batch of existing translations that need missing language field translations
    /// </summary>
    private async Task ProcessExistingTranslationBatchAsync(
        Dictionary<string, List<(Domain.Translations.Translation translation, string text)>> translationBatch,
        TranslationValidationResult result,
        CancellationToken cancellationToken)
    {
        // Each language is translated in one provider call with duplicate keys removed, so two
        // rows sharing a Key cost one text but both rows receive the result.
        foreach (var (targetLanguage, items) in translationBatch)
        {
            if (items.Count == 0)
                continue;

            try
            {
                var texts = items.Select(i => i.text).Distinct().ToList();
                _logger.LogDebug("Translating batch of {Count} existing translation keys to {Language}", texts.Count, targetLanguage);

                var translations = await TranslateBatchAsync(texts, targetLanguage, cancellationToken);

                // A null map skips this language. Its rows keep their empty columns and will be
                // found again by a later run.
                if (translations == null)
                {
                    _logger.LogWarning("Translation API returned null for batch to {Language}", targetLanguage);
                    continue;
                }

                // Update each translation with the new language value
                foreach (var (translation, text) in items)
                {
                    // A missing or blank result leaves the column unchanged, so the row is picked
                    // up again on a later run.
                    if (translations.TryGetValue(text, out var translatedText) && !string.IsNullOrWhiteSpace(translatedText))
                    {
                        switch (targetLanguage.ToLower())
                        {
                            case "pl":
                                translation.Polish = translatedText;
                                break;
                            case "en":
                                translation.English = translatedText;
                                break;
                            case "de":
                                translation.Deutsch = translatedText;
                                break;
                            case "ru":
                                translation.Russian = translatedText;
                                break;
                            case "uk":
                                translation.Ukrainian = translatedText;
                                break;
                        }

                        // Counted per row, not per distinct text as in
                        // ProcessTranslationBatchAsync, so two rows sharing a key add 2.
                        result.TranslationsCreated++;
                        _logger.LogDebug("Updated existing translation: '{Text}' -> '{Translated}' ({Language})",
                            text[..Math.Min(50, text.Length)],
                            translatedText[..Math.Min(50, translatedText.Length)],
                            targetLanguage);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure for one language is recorded and the loop moves on. Assignments
                // already made for earlier languages stay pending for the save below.
                _logger.LogError(ex, "Error translating existing translation batch to {Language}", targetLanguage);
                result.Errors.Add($"Existing translation batch error to {targetLanguage}: {ex.Message}");
            }
        }

        // One save runs after all languages, outside the per-language catch. A save failure
        // therefore reaches the caller, which records it and ends the existing-translations step.
        // The save also runs when no column changed.
        await _context.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Reads each attributed property by reflection and, for every enabled language, asks the
    /// handler whether the text still needs that language. Misses are appended to translationBatch
    /// under their language. It only queues work and updates counters; the provider is called
    /// later.
    /// </summary>
    private async Task CollectTranslationsForEntityAsync(
        object entity,
        List<PropertyInfo> properties,
        List<string> enabledLanguages,
        Dictionary<string, List<TranslationRequest>> translationBatch,
        HashSet<string> validatedTexts,
        TranslationValidationResult result)
    {
        foreach (var property in properties)
        {
            // The as cast turns a null value into a skip together with blank strings; discovery
            // already limits properties to the string type.
            var text = property.GetValue(entity) as string;
            if (string.IsNullOrWhiteSpace(text))
                continue;

            // Counted once per non-blank property value, before the language loop.
            result.TotalTextsFound++;

            // Check each enabled language
            foreach (var targetLanguage in enabledLanguages)
            {
                try
                {
                    // Check if we've already validated this text+language combination
                    var validationKey = $"{entity.GetType().Name}|{property.Name}|{text}|{targetLanguage}";
                    // Example: if rows 1 and 2 hold the same text in the same property, row 2 is
                    // counted as skipped for each language and only row 1 is queued, so only row
                    // 1's entity reaches HandleTranslationAsync.
                    if (validatedTexts.Contains(validationKey))
                    {
                        result.TranslationsSkipped++;
                        continue;
                    }

                    // Check if translation already exists
                    var needsTranslation = await _translationHandler.ShouldTranslateAsync(entity, text, targetLanguage);

                    // Recorded only after the check succeeds, so a text whose check threw is
                    // checked again when it reappears.
                    validatedTexts.Add(validationKey);

                    if (needsTranslation)
                    {
                        if (!translationBatch.ContainsKey(targetLanguage))
                        {
                            translationBatch[targetLanguage] = new List<TranslationRequest>();
                        }

                        translationBatch[targetLanguage].Add(new TranslationRequest
                        {
                            Entity = entity,
                            PropertyName = property.Name,
                            Text = text,
                            TargetLanguage = targetLanguage
                        });
                    }
                    else
                    {
                        result.TranslationsSkipped++;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex,
                        "Error checking translation for text '{Text}' to {Language}",
                        text[..Math.Min(50, text.Length)],
                        targetLanguage);
                    // As with system strings, the log shortens the text to 50 characters while the
                    // Errors entry keeps it whole.
                    result.Errors.Add($"Translation check error for '{text}' to {targetLanguage}: {ex.Message}");
                }
            }
        }
    }

    /// <summary>
    /// Sends each language's queued texts in one provider call and passes every usable result to
    /// the handler with that request's own entity, so each queued entity gets its own
    /// HandleTranslationAsync call. The dictionary is left filled; the callers clear it.
    /// </summary>
    private async Task ProcessTranslationBatchAsync(
        Dictionary<string, List<TranslationRequest>> translationBatch,
        TranslationValidationResult result,
        CancellationToken cancellationToken)
    {
        // Process translations by language (batch API calls)
        foreach (var (targetLanguage, requests) in translationBatch)
        {
            if (requests.Count == 0)
                continue;

            try
            {
                // Distinct shrinks the call when several requests share a text. The returned map
                // is keyed by source text, so each request finds its result through its own Text.
                var texts = requests.Select(r => r.Text).Distinct().ToList();
                _logger.LogDebug("Translating batch of {Count} texts to {Language}", texts.Count, targetLanguage);

                // Translate batch
                var translations = await TranslateBatchAsync(texts, targetLanguage, cancellationToken);

                // With a null map this language's requests get no handler call, and they are lost
                // once the caller clears the batch.
                if (translations == null)
                {
                    _logger.LogWarning("Translation API returned null for batch to {Language}", targetLanguage);
                    continue;
                }

                // Create translation entries
                var savedTexts = new HashSet<string>(); // Track which texts were saved to count entries correctly
                
                // Example: three requests for the same text to de from three entities give three
                // handler calls, but TranslationsCreated rises by 1 because savedTexts accepts the
                // text only once per language.
                foreach (var request in requests)
                {
                    // A text with no result or a blank result gets no handler call and is not
                    // counted, so a later run finds it missing again.
                    if (translations.TryGetValue(request.Text, out var translatedText) && !string.IsNullOrWhiteSpace(translatedText))
                    {
                        await _translationHandler.HandleTranslationAsync(
                            request.Entity,
                            request.Text,
                            translatedText,
                            targetLanguage,
                            _defaultSourceLanguage);
                        
                        // Count only unique texts - each text per language counts once in the result
                        if (savedTexts.Add(request.Text))
                        {
                            result.TranslationsCreated++;
                            _logger.LogDebug("Created translation: '{Text}' -> '{Translated}' ({Language})",
                                request.Text[..Math.Min(50, request.Text.Length)],
                                translatedText[..Math.Min(50, translatedText.Length)],
                                targetLanguage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure for one language, including one rethrown by TranslateBatchAsync, is
                // recorded and the remaining languages are still sent.
                _logger.LogError(ex, "Error translating batch to {Language}", targetLanguage);
                result.Errors.Add($"Batch translation error to {targetLanguage}: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Gets a provider from the factory on every call and passes the configured source language
    /// through. Errors are logged with the batch size and rethrown, so the calling batch method
    /// records them in Errors.
    /// </summary>
    private async Task<Dictionary<string, string>?> TranslateBatchAsync(
        List<string> texts,
        string targetLanguage,
        CancellationToken cancellationToken)
    {
        try
        {
            var provider = _translationProviderFactory.GetProvider();
            var result = await provider.TranslateBatchAsync(texts, targetLanguage, _defaultSourceLanguage, cancellationToken);
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Translation API error for batch of {Count} texts to {TargetLanguage}", texts.Count, targetLanguage);
            throw;
        }
    }

    /// <summary>
    /// One queued unit of work: the entity the translation belongs to (a detached row, or the
    /// Company for system strings), the source text and the target language.
    /// </summary>
    private class TranslationRequest
    {
        public object Entity { get; set; } = null!;
        public string PropertyName { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string TargetLanguage { get; set; } = string.Empty;
    }

    /// <summary>
    /// Adds OrderBy on the runtime type's Id property, using that property's own type as the key;
    /// for example, an int Id closes OrderBy over the entity type and int. At runtime the query's
    /// element type must be entityType for the reflective call to work. Without an Id the query is
    /// returned unordered.
    /// </summary>
    private static IQueryable<T> OrderByIdIfPresent<T>(IQueryable<T> queryable, Type entityType)
    {
        var idProperty = entityType.GetProperty("Id");
        if (idProperty == null)
            return queryable;

        var parameter = Expression.Parameter(entityType, "e");
        var lambda = Expression.Lambda(Expression.Property(parameter, idProperty), parameter);
        // Requiring two parameters picks the OrderBy overload without a comparer.
        var orderByMethod = typeof(Queryable).GetMethods()
            .First(m => m.Name == "OrderBy" && m.GetParameters().Length == 2)
            .MakeGenericMethod(entityType, idProperty.PropertyType);
        return (IQueryable<T>)orderByMethod.Invoke(null, new object[] { queryable, lambda })!;
    }

    /// <summary>
    /// Helper class to store discovered entity type information
    /// </summary>
    private class EntityTypeInfo
    {
        /// <summary>
        /// The concrete domain class found by discovery.
        /// </summary>
        public Type EntityType { get; set; } = null!;
        /// <summary>
        /// Its public string properties that carry [AutoTranslate]; discovery adds a type only when
        /// this list is not empty.
        /// </summary>
        public List<PropertyInfo> Properties { get; set; } = new();
    }
}
