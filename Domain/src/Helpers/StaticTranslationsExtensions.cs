namespace Domain.Helpers;

public static class StaticTranslationsExtensions
{
    /// <summary>
    /// StaticTranslations.Translate called on the key.
    /// </summary>
    public static string Translate(this StaticTranslations.Keys key, ErpSystemSettings erpSystemSettings, string language = "pl")
        => StaticTranslations.Translate(key, erpSystemSettings, language);
}
