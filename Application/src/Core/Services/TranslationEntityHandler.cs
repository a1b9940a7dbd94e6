using Domain;
using Domain.SalaryConfigurations;
using Domain.Translations;
using Application.Abstractions;
using lanreRex.Translate.EntityFramework;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Application.Core.Services;

/// <summary>
/// Holds one database context at a time, along with a running count of unsaved translation changes.
/// The memory cache is shared, so cached decisions reach other instances too.
/// </summary>
public class TranslationEntityHandler : IDisposable
{
    private readonly IAppDbContextFactory _contextFactory;
    private readonly ICompanyTranslationConfigurationProvider _companyConfigProvider;
    private readonly IMemoryCache _memoryCache;
    private readonly ILogger<TranslationEntityHandler> _logger;
    private IAppDbContext? _currentContext;
    private int _pendingChanges;
    private DateTime? _contextCreatedAt; // Track when context was created for stale detection
    private bool _disposed = false;
    private Guid? _companyIdContext; // Store companyId from EntityFramework

    // Cache configuration
    private static readonly TimeSpan AdminCompanyCacheDuration = TimeSpan.FromHours(1);
    private static readonly TimeSpan EntityValidationCacheDuration = TimeSpan.FromSeconds(30); // Short cache for frequently changing validation data
    private const string AdminCompanyCacheKey = "TranslationHandler_AdminCompany";
    private const string HrComponentModelTranslateValuesCacheKeyPrefix = "TranslationHandler_HrComponentModel_";
    private const string HrComponentUserValueCacheKeyPrefix = "TranslationHandler_HrComponentUserValue_";
    private const string HrComponentDictionaryValueUsageCacheKeyPrefix = "TranslationHandler_HrComponentDictionaryValue_";
    private const string ApplicationCategoryActiveCacheKeyPrefix = "TranslationHandler_ApplicationCategory_";
    private const string HrComponentModelParentIdsCacheKeyPrefix = "TranslationHandler_HrComponentModelParents_";
    private const string HrComponentModelUsageCacheKeyPrefix = "TranslationHandler_HrComponentModelUsage_";

    public TranslationEntityHandler(
        IAppDbContextFactory contextFactory,
        ICompanyTranslationConfigurationProvider companyConfigProvider,
        IMemoryCache memoryCache,
        ILogger<TranslationEntityHandler> logger)
    {
        _contextFactory = contextFactory;
        _companyConfigProvider = companyConfigProvider;
        _memoryCache = memoryCache;
        _logger = logger;
    }

    // Set company context from EntityFramework
    public void SetCompanyContext(Guid companyId)
    {
        // When set, this takes precedence over the configuration provider and the entity's own
        // CompanyId in HandleTranslationAsync.
        _companyIdContext = companyId;
    }

    // Checks if an entity should be translated based on entity types and TranslateValues properties
    public async Task<bool> ShouldTranslateAsync(object entity, string originalText, string targetLanguage)
    {
        // Skip numeric-only values
        if (IsNumericOnly(originalText))
        {
            _logger.LogDebug("Skipping translation for numeric text: '{Text}'", originalText);
            return false;
        }

        // Check entity type and TranslateValues property
        var shouldTranslate = await ShouldTranslateEntityAsync(entity);
        if (!shouldTranslate)
        {
            return false;
        }

        // Check if translation already exists for the target language
        var context = GetOrCreateContext();
        // Keys are matched by their upper-cased form, so "Urlop" and "URLOP" share one Translation
        // row. HandleTranslationAsync must normalize the same way or the lookups will not line up.
        var normalizedKey = originalText.ToUpper();

        // Get Administration company ID
        var administrationCompanyId = await GetAdministrationCompanyIdAsync(context);
        if (!administrationCompanyId.HasValue)
        {
            // If Administration company not found, allow translation (will be handled later)
            return true;
        }

        // Check in ChangeTracker first - look for Administration company translation
        var existingTranslation = context.Translations.Local
            .FirstOrDefault(t => t.NormalizedKey == normalizedKey && t.CompanyId == administrationCompanyId.Value);

        // If not in ChangeTracker, query database
        if (existingTranslation == null)
        {
            existingTranslation = await context.Translations
                .FirstOrDefaultAsync(t => t.NormalizedKey == normalizedKey && t.CompanyId == administrationCompanyId.Value);
        }

        // If translation doesn't exist, allow translation
        if (existingTranslation == null)
        {
            return true;
        }

        // Check if translation exists for the target language
        bool hasTranslation = targetLanguage.ToLower() switch
        {
            "pl" => !string.IsNullOrWhiteSpace(existingTranslation.Polish),
            "en" => !string.IsNullOrWhiteSpace(existingTranslation.English),
            "de" => !string.IsNullOrWhiteSpace(existingTranslation.Deutsch),
            "ru" => !string.IsNullOrWhiteSpace(existingTranslation.Russian),
            "uk" => !string.IsNullOrWhiteSpace(existingTranslation.Ukrainian),
            _ => false // Unknown language, allow translation
        };

        // If translation already exists, don't translate
        return !hasTranslation;
    }

    // Determines if an entity should be translated based on its type and TranslateValues properties
    private async Task<bool> ShouldTranslateEntityAsync(object entity)
    {
        // Handle HrComponentModel - check if it's used in HrComponentContact, parent elements, or SalaryConfigurationRowElement
        if (entity is HrComponentModel hrComponentModel)
        {
            return await ShouldTranslateHrComponentModelAsync(hrComponentModel);
        }

        // Handle HrComponentUserValue - check TranslateValues from HrComponentModel
        if (entity is HrComponentUserValue hrComponentUserValue)
        {
            return await ShouldTranslateHrComponentUserValueAsync(hrComponentUserValue);
        }

        // Handle HrComponentDictionaryValue - only translate if used with TranslateValues=true
        if (entity is HrComponentDictionaryValue hrComponentDictionaryValue)
        {
            return await ShouldTranslateHrComponentDictionaryValueAsync(hrComponentDictionaryValue);
        }

        // Handle Application - check CategoryId from ApplicationCategory Active flag
        if (entity is Domain.Application application)
        {
            return await ShouldTranslateApplicationAsync(application);
        }

        // For other entity types, translate by default
        return true;
    }

    // Determines if HrComponentModel should be translated
    // Only translate if: has HrComponentContact, parent is in AttributeToElement (has HrComponentContact), or used in SalaryConfigurationRowElement
    private async Task<bool> ShouldTranslateHrComponentModelAsync(HrComponentModel hrComponentModel)
    {
        // Check cache first with shorter duration for frequently changing validation data
        var cacheKey = $"{HrComponentModelUsageCacheKeyPrefix}{hrComponentModel.Id}";
        // The value is stored as bool? so that a missing entry can be told apart from a cached
        // false. Entries live for 30 seconds, so a change in usage can take up to that long to
        // show.
        if (_memoryCache.TryGetValue<bool?>(cacheKey, out var cachedResult))
        {
            if (cachedResult == false)
            {
                _logger.LogDebug("Skipping translation for HrComponentModel ID {Id} - not used in HrComponentContact or SalaryConfigurationRowElement (cached)", hrComponentModel.Id);
                return false;
            }
            // We can't fully validate without checking database, so allow if cached as true
            return true;
        }

        // Check if HrComponentModel is used in HrComponentContact (has HrComponentContact auto-created)
        bool isInUse = hrComponentModel.HrComponentContact != null;
        
        if (!isInUse)
        {
            // Direct check for HrComponentContact existence
            isInUse = await GetOrCreateContext().HrComponentContact.AsNoTracking()
                .AnyAsync(c => c.HrComponentModelId == hrComponentModel.Id);
        }
        
        if (!isInUse)
        {
            // Check if this component is a parent in AttributeToElement (has HrComponentContact)
            // Get parent IDs from cache or query
            var parentIdsCacheKey = $"{HrComponentModelParentIdsCacheKeyPrefix}{hrComponentModel.Id}";
            if (!_memoryCache.TryGetValue<List<int>>(parentIdsCacheKey, out var parentIds))
            {
                var dbContext = GetOrCreateContext();
                parentIds = await dbContext.HrAttributeToElement.AsNoTracking()
                    .Where(a => a.AttributeId == hrComponentModel.Id)
                    .Select(a => a.GroupedElementId)
                    .ToListAsync();
                _memoryCache.Set(parentIdsCacheKey, parentIds ?? new List<int>(), EntityValidationCacheDuration);
            }

            // A model counts as in use if any of its grouped parents has an HrComponentContact.
            // With no parents, the contact query is skipped.
            if (parentIds != null && parentIds.Count > 0)
            {
                var dbContext = GetOrCreateContext();
                isInUse = await dbContext.HrComponentContact.AsNoTracking()
                    .AnyAsync(c => parentIds.Contains(c.HrComponentModelId));
            }
        }
        
        if (!isInUse)
        {
            // Check direct usage in SalaryConfigurationRowElement
            isInUse = await GetOrCreateContext().SalaryConfigurationColumnElements.AsNoTracking()
                .AnyAsync(e => e.HrComponentId == hrComponentModel.Id);
        }
        
        if (!isInUse)
        {
            _logger.LogDebug("Skipping translation for HrComponentModel ID {Id} - not used in HrComponentContact, parent elements, or SalaryConfigurationRowElement", hrComponentModel.Id);
            _memoryCache.Set<bool?>(cacheKey, false, EntityValidationCacheDuration);
            return false;
        }

        _memoryCache.Set<bool?>(cacheKey, true, EntityValidationCacheDuration);
        return true;
    }

    // Determines if HrComponentUserValue should be translated based on TranslateValues from HrComponentModel
    private async Task<bool> ShouldTranslateHrComponentUserValueAsync(HrComponentUserValue hrComponentUserValue)
    {
        // Check cache first with shorter duration
        var cacheKey = $"{HrComponentUserValueCacheKeyPrefix}{hrComponentUserValue.Id}";
        if (_memoryCache.TryGetValue<bool?>(cacheKey, out var cachedResult))
        {
            if (cachedResult == false)
            {
                _logger.LogDebug("Skipping translation for HrComponentUserValue ID {Id} - HrComponentModel.TranslateValues is false (cached)", hrComponentUserValue.Id);
                return false;
            }
            return true;
        }

        // Get HrComponentModel translate values - preferred approach
        var hrComponentModelId = hrComponentUserValue.HrComponentUser?.HrComponentModelId;
        var translateValues = hrComponentUserValue.HrComponentUser?.HrComponentModel?.TranslateValues;

        // If navigation properties aren't available, fetch HrComponentModelId and TranslateValues separately
        if (!hrComponentModelId.HasValue && hrComponentUserValue.HrComponentUserId > 0)
        {
            var context = GetOrCreateContext();
            hrComponentModelId = await context.HrComponentUser.AsNoTracking()
                .Where(u => u.Id == hrComponentUserValue.HrComponentUserId)
                .Select(u => u.HrComponentModelId)
                .FirstOrDefaultAsync();
        }

        // If we have HrComponentModelId but not TranslateValues, fetch TranslateValues
        if (hrComponentModelId.HasValue && !translateValues.HasValue)
        {
            translateValues = await GetHrComponentModelTranslateValuesAsync(hrComponentModelId.Value);
        }

        // If TranslateValues cannot be determined, the value is translated. That true result is
        // cached as well.
        var result = true;

        // Check TranslateValues flag from HrComponentModel
        if (translateValues.HasValue)
        {
            result = translateValues.Value;
            if (!result)
            {
                _logger.LogDebug("Skipping translation for HrComponentUserValue ID {Id} - HrComponentModel.TranslateValues is false", hrComponentUserValue.Id);
            }
        }

        _memoryCache.Set<bool?>(cacheKey, result, EntityValidationCacheDuration);
        return result;
    }

    // Determines if Application should be translated based on CategoryId from ApplicationCategory Active flag
    private async Task<bool> ShouldTranslateApplicationAsync(Domain.Application application)
    {
        // Check cache first with shorter duration
        var cacheKey = $"{ApplicationCategoryActiveCacheKeyPrefix}{application.CategoryId}";
        // This entry is keyed by category, not by application, so every application in one
        // category shares the result. A missing category reads as false through
        // FirstOrDefaultAsync and is cached as inactive.
        if (_memoryCache.TryGetValue<bool>(cacheKey, out var cachedResult))
        {
            if (!cachedResult)
            {
                _logger.LogDebug("Skipping translation for Application ID {Id} - Category is not active (cached)", application.Id);
                return false;
            }
            return true;
        }

        var context = GetOrCreateContext();
        var isCategoryActive = await context.ApplicationCategories.AsNoTracking()
            .Where(c => c.Id == application.CategoryId)
            .Select(c => c.Active)
            .FirstOrDefaultAsync();

        _memoryCache.Set(cacheKey, isCategoryActive, EntityValidationCacheDuration);

        if (!isCategoryActive)
        {
            _logger.LogDebug("Skipping translation for Application ID {Id} - Category is not active", application.Id);
            return false;
        }

        return true;
    }

    // Determines if HrComponentDictionaryValue should be translated
    // Only translate if it's used with HrComponentUserValue where HrComponentModel.TranslateValues = true
    private async Task<bool> ShouldTranslateHrComponentDictionaryValueAsync(Domain.HrComponentDictionaryValue hrComponentDictionaryValue)
    {
        // Check cache first with shorter duration
        var cacheKey = $"{HrComponentDictionaryValueUsageCacheKeyPrefix}{hrComponentDictionaryValue.Id}";
        if (_memoryCache.TryGetValue<bool?>(cacheKey, out var cachedResult))
        {
            if (cachedResult == false)
            {
                _logger.LogDebug("Skipping translation for HrComponentDictionaryValue ID {Id} - not used with TranslateValues=true (cached)", hrComponentDictionaryValue.Id);
                return false;
            }
            return true;
        }

        // Check if this dictionary value is used with any HrComponentUserValue
        // where the HrComponentModel has TranslateValues = true
        var context = GetOrCreateContext();
        // Only values used by at least one HrComponentUserValue whose model has TranslateValues
        // set qualify. A dictionary value that is never used is cached as false.
        var isUsedWithTranslateValues = await context.HrComponentUserValue.AsNoTracking()
            .Include(uv => uv.HrComponentUser)
            .ThenInclude(u => u.HrComponentModel)
            .Where(uv => uv.HrComponentDictionaryValueId == hrComponentDictionaryValue.Id)
            .Where(uv => uv.HrComponentUser.HrComponentModel.TranslateValues)
            .AnyAsync();

        _memoryCache.Set<bool?>(cacheKey, isUsedWithTranslateValues, EntityValidationCacheDuration);

        if (!isUsedWithTranslateValues)
        {
            _logger.LogDebug("Skipping translation for HrComponentDictionaryValue ID {Id} - not used by any HrComponentUserValue with TranslateValues=true", 
                hrComponentDictionaryValue.Id);
            return false;
        }

        _logger.LogDebug("Allowing translation for HrComponentDictionaryValue ID {Id} - used with TranslateValues=true", 
            hrComponentDictionaryValue.Id);
        return true;
    }

    // Handle translation entity creation in separate transaction
    public async Task HandleTranslationAsync(
        object entity,
        string originalText,
        string translatedText,
        string targetLanguage,
        string? sourceLanguage)
    {
        var context = GetOrCreateContext();
        var key = originalText;
        var normalizedKey = key.ToUpper();

        // Get companyId from EntityFramework context or from entity itself
        Guid? companyId = _companyIdContext;
        if (companyId == null)
        {
            // Try to get from company config provider
            companyId = _companyConfigProvider.GetCurrentCompanyId();
        }

        // If still not available, try to get from entity
        if (companyId == null)
        {
            var companyIdProperty = entity.GetType().GetProperty("CompanyId");
            if (companyIdProperty != null)
            {
                // The "as Guid?" cast yields null when CompanyId has some other type, so such an
                // entity ends up in the no-company branch.
                companyId = companyIdProperty.GetValue(entity) as Guid?;
            }
        }

        if (companyId == null)
        {
            _logger.LogWarning("No company ID available. Skipping translation for entity {EntityType}", entity.GetType().Name);
            return;
        }

        // Get Administration company ID
        var administrationCompanyId = await GetAdministrationCompanyIdAsync(context);
        if (!administrationCompanyId.HasValue)
        {
            _logger.LogError("Administration company not found. Cannot create shared translation.");
            return;
        }

        // First, try to find existing translation in database with Administration CompanyId
        // This ensures all translations are stored in Administration company
        var existingTranslation = context.Translations.Local
            .FirstOrDefault(t => t.NormalizedKey == normalizedKey && t.CompanyId == administrationCompanyId.Value);

        // If not in ChangeTracker, query database for Administration company translations
        if (existingTranslation == null)
        {
            existingTranslation = await context.Translations
                .FirstOrDefaultAsync(t => t.NormalizedKey == normalizedKey && t.CompanyId == administrationCompanyId.Value);
        }

        if (existingTranslation == null)
        {
            // Create new translation with Administration company ID
            // All translations are shared across companies for the same normalized key
            var translation = new Translation
            {
                Key = key,
                NormalizedKey = normalizedKey,
                CompanyId = administrationCompanyId.Value,
                Type = EDictionaryType.HrProcesses
            };

            // Set the appropriate language field
            SetTranslationLanguage(translation, targetLanguage, translatedText);
            context.Translations.Add(translation);
            _logger.LogDebug(
                "Created new shared translation for key '{Key}', language: {Language}",
                key,
                targetLanguage);
        }
        else
        {
            // Update translation only if target language field is null or empty
            var existingValue = targetLanguage.ToLower() switch
            {
                "pl" => existingTranslation.Polish,
                "en" => existingTranslation.English,
                "de" => existingTranslation.Deutsch,
                "ru" => existingTranslation.Russian,
                "uk" => existingTranslation.Ukrainian,
                _ => null
            };

            if (string.IsNullOrWhiteSpace(existingValue))
            {
                SetTranslationLanguage(existingTranslation, targetLanguage, translatedText);
                _logger.LogDebug(
                    "Updated existing translation for key '{Key}', language: {Language}",
                    key,
                    targetLanguage);
            }
            else
            {
                // An existing non-blank value is never overwritten, and nothing is counted toward
                // the batch.
                return;
            }
        }

        // Batch save: commit after accumulating 50 changes
        _pendingChanges++;
        // Changes are saved in batches of 50. Anything below that stays only in the tracked
        // context until FlushChangesAsync runs.
        if (_pendingChanges >= 50)
        {
            await FlushChangesAsync();
        }
    }

    /// <summary>
    /// Reuses one context across calls so translations added but not yet saved can still be found
    /// through Local. A context older than five minutes is disposed first, unless it still holds
    /// changes not yet flushed; those are kept until the next flush.
    /// </summary>
    private IAppDbContext GetOrCreateContext()
    {
        // Check if existing context is stale (created more than 5 minutes ago but never disposed)
        // This prevents memory leaks from contexts that weren't properly disposed
        if (_contextCreatedAt.HasValue && _pendingChanges == 0 &&
            (DateTime.UtcNow - _contextCreatedAt.Value).TotalMinutes > 5)
        {
            _logger.LogWarning(
                "Disposing stale translation context that was created {Minutes} minutes ago. This indicates Dispose was not called properly.",
                (DateTime.UtcNow - _contextCreatedAt.Value).TotalMinutes);
            
            DisposeContext();
        }

        if (_currentContext == null)
        {
            _currentContext = _contextFactory.CreateDbContext();
            _pendingChanges = 0;
            _contextCreatedAt = DateTime.UtcNow;
        }

        return _currentContext;
    }

    // Get Administration company ID with caching
    private async Task<Guid?> GetAdministrationCompanyIdAsync(IAppDbContext context)
    {
        // Try to get from cache first
        if (_memoryCache.TryGetValue<Guid>(AdminCompanyCacheKey, out var cachedCompanyId))
        {
            return cachedCompanyId;
        }

        // If not in cache, fetch from database
        var administrationCompany = await context.Companies.AsNoTracking()
            .Where(c => c.Shortcut == "Administracja")
            .Select(c => new { c.Id })
            .FirstOrDefaultAsync();

        if (administrationCompany == null)
        {
            return null;
        }

        // Cache the result
        _memoryCache.Set(AdminCompanyCacheKey, administrationCompany.Id, AdminCompanyCacheDuration);

        return administrationCompany.Id;
    }

    // Get HrComponentModel.TranslateValues setting
    private async Task<bool?> GetHrComponentModelTranslateValuesAsync(int hrComponentModelId)
    {
        // Check cache first with shorter duration
        var cacheKey = $"{HrComponentModelTranslateValuesCacheKeyPrefix}{hrComponentModelId}";
        if (_memoryCache.TryGetValue<bool>(cacheKey, out var cachedValue))
        {
            return cachedValue;
        }

        var context = GetOrCreateContext();
        var translateValues = await context.HrComponents.AsNoTracking()
            .Where(m => m.Id == hrComponentModelId)
            .Select(m => (bool?)m.TranslateValues)
            .FirstOrDefaultAsync();

        // A missing model gives null, which is not cached, so the caller treats the flag as
        // unknown.
        if (translateValues.HasValue)
        {
            _memoryCache.Set(cacheKey, translateValues.Value, EntityValidationCacheDuration);
        }

        return translateValues;
    }

    private void SetTranslationLanguage(Translation translation, string languageCode, string text)
    {
        switch (languageCode.ToLower())
        {
            case "pl": translation.Polish = text; break;
            case "en": translation.English = text; break;
            case "de": translation.Deutsch = text; break;
            case "ru": translation.Russian = text; break;
            case "uk": translation.Ukrainian = text; break;
            default: _logger.LogWarning("Unsupported language code: {LanguageCode}", languageCode); break;
        }
    }

    private static bool IsNumericOnly(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return false;

        // Check if text contains only digits, spaces, dots, commas, dashes, and plus signs
        // Common numeric formats: "123", "123.45", "123,45", "123 456", "-123", "+123"
        return text.All(c => char.IsDigit(c) || 
                            c == ' ' || 
                            c == '.' || 
                            c == ',' || 
                            c == '-' || 
                            c == '+');
    }

    public async Task FlushChangesAsync()
    {
        // The count is copied before saving and reset only after SaveChangesAsync succeeds. If the
        // save throws, the pending count is kept so the next flush still covers those changes.
        if (_currentContext != null && _pendingChanges > 0)
        {
            var pendingCount = _pendingChanges;
            await _currentContext.SaveChangesAsync();
            _pendingChanges = 0;
            _logger.LogDebug("Flushed {Count} translation changes to database", pendingCount);
        }
    }

    private void DisposeContext()
    {
        if (_currentContext != null)
        {
            try
            {
                _currentContext.Dispose();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error disposing translation handler context");
            }
            finally
            {
                // The fields are cleared in finally, so the next GetOrCreateContext builds a fresh
                // context even when Dispose threw.
                _currentContext = null;
                _pendingChanges = 0;
                _contextCreatedAt = null;
            }
        }
    }

    public void Dispose()
    {
        // Repeated calls do nothing after the first.
        if (_disposed)
            return;

        DisposeContext();
        
        _disposed = true;
    }
}
