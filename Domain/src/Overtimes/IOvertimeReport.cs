/*
 * Contract for overtime reports that produce text for a given language and ERP system settings.
 * GetTooltip returns a single string, and GetDescription returns a five-part tuple.
 */
namespace Domain.Overtimes;

public interface IOvertimeReport
{
    string GetTooltip(string language, ErpSystemSettings erpSystemSettings, bool showMainInformation = true, int? srcId = null, string? newLine = null,
        bool showReceivedLeftBar = false);

    (string hourInformation, string monthInformation, string amountInformation, string dayRangeInformation, string timeRangeInformation) GetDescription(string language,
        ErpSystemSettings erpSystemSettings, bool convertToShortcut = true, bool allowEmptyValues = true);
}
