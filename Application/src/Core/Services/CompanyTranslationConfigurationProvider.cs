/*
 * Supplies the translation library with the current company and that company's enabled translation
 * languages. The company id is read from the current user service. The language list comes from
 * one read-only query that loads only the company's per-language flags and turns each set flag
 * into a language code.
 */
using Microsoft.EntityFrameworkCore;
using lanreRex.Translate.EntityFramework;
using Application.Abstractions;

namespace Application.Core.Services
{
    /// <summary>
    /// Provider konfiguracji tłumaczeń dla aktualnej firmy.
    /// Implementuje ICompanyTranslationConfigurationProvider z biblioteki Translate.
    /// </summary>
    public class CompanyTranslationConfigurationProvider : ICompanyTranslationConfigurationProvider
    {
        private readonly ICurrentUserService currentUserService;
        private readonly IAppDbContext context;

        public CompanyTranslationConfigurationProvider(
            ICurrentUserService currentUserService,
            IAppDbContext context)
        {
            this.currentUserService = currentUserService;
            this.context = context;
        }

        /// <summary>
        /// Pobiera Id aktualnej firmy z kontekstu użytkownika.
        /// </summary>
        public Guid? GetCurrentCompanyId() => currentUserService.CompanyId;

        /// <summary>
        /// Pobiera listę włączonych języków dla danej firmy.
        /// </summary>
        public async Task<List<string>> GetEnabledLanguagesAsync(Guid companyId)
        {
            // Loads only the five flags instead of the whole company entity, and AsNoTracking
            // keeps this read out of the change tracker.
            var company = await context.Companies
                .AsNoTracking()
                .Where(c => c.Id == companyId)
                .Select(c => new
                {
                    c.CanTranslatePl,
                    c.CanTranslateEn,
                    c.CanTranslateDe,
                    c.CanTranslateRu,
                    c.CanTranslateUa
                })
                .FirstOrDefaultAsync();

            // An unknown company id returns an empty list instead of null, so callers can always
            // iterate over the result.
            if (company == null)
                return new List<string>();

            var enabledLanguages = new List<string>();

            // The order is always pl, en, de, ru, uk; for example, if only Pl and Ua are set, the
            // result is ["pl", "uk"].
            if (company.CanTranslatePl) enabledLanguages.Add("pl");
            if (company.CanTranslateEn) enabledLanguages.Add("en");
            if (company.CanTranslateDe) enabledLanguages.Add("de");
            if (company.CanTranslateRu) enabledLanguages.Add("ru");
            // The Ua flag maps to "uk", the ISO 639-1 code for Ukrainian, not "ua".
            if (company.CanTranslateUa) enabledLanguages.Add("uk");

            return enabledLanguages;
        }
    }
}
