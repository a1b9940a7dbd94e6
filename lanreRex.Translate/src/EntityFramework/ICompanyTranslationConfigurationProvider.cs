namespace lanreRex.Translate.EntityFramework;

/// <summary>
/// A null company ID from GetCurrentCompanyId stops all translation for that save. An empty
/// language list does the same.
/// </summary>
public interface ICompanyTranslationConfigurationProvider
{
    /// <summary>
    /// Gets the list of enabled language codes for a specific company
    /// </summary>
    /// <param name="companyId">Company identifier</param>
    /// <returns>List of enabled language codes (e.g., ["pl-PL", "en-US", "de-DE"])</returns>
    Task<List<string>> GetEnabledLanguagesAsync(Guid companyId);

    /// <summary>
    /// Gets the current company ID from the context (e.g., from user session)
    /// </summary>
    /// <returns>Current company ID</returns>
    Guid? GetCurrentCompanyId();
}
