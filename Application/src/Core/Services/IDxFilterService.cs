using Application.Core.Repositories.Calendar;
using Application.DevExtreme;

namespace Application.Core.Services;

/// <summary>
/// Applies computed-field filtering and sorting for the Definition and Name columns, which exist
/// only on cached user applications and so cannot be filtered by the database query itself.
/// </summary>
public interface IDxFilterService
{
    /// <summary>
    /// Stosuje filtr pól wyliczanych (Definition/Name) oparty o wynik SmartFilter,
    /// bezpośrednio modyfikując filter-tree w loadOptions.
    /// </summary>
    /// <param name="importantOnly">
    /// Gdy true, filtr significance <c>'!'</c> jest włączony na wejściu do SmartFilter —
    /// zwracane ID dotyczą wyłącznie żądań z priorytetem <c>'!'</c>. Używane dla chipa
    /// "Ważne" w kontrolce Etykiety i Priorytety.
    /// </param>
    Task ApplyUserApplicationDefinitionNameSmartFilter(
        DataSourceLoadOptions loadOptions,
        string userId,
        Guid companyId,
        bool importantOnly = false,
        string? language = null);

    /// <summary>
    /// Stosuje sortowanie pól wyliczanych (Definition/Name) oparte o wynik SmartFilter.
    /// </summary>
    Task<DefinitionNameSortResult> ApplyUserApplicationDefinitionNameSmartSort(
        DataSourceLoadOptions loadOptions,
        List<UserApplicationCacheModel> cachedApplications,
        string userId,
        Guid companyId,
        bool importantOnly = false,
        string? language = null);
}
