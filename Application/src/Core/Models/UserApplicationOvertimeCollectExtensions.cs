/*
 * Joins the tooltips of several overtime collects into one string, building each with the same
 * language, settings and display options. The first tooltip is kept whole, and each later one has
 * its first 11 characters dropped so they are not repeated. An empty sequence yields an empty
 * string.
 */
using System.Text;
using Domain;
using Domain.Overtimes;

namespace Application.Core.Models;

public static class UserApplicationOvertimeCollectExtensions
{
    public static string GetTooltip(this IEnumerable<UserApplicationOvertimeCollect> overtimeCollects,
        string language, ErpSystemSettings erpSystemSettings, bool showMainInformation = true, int? srcId = null,
        string? newLine = null, bool showReceivedLeftBar = false)
    {
        var tooltip = new StringBuilder();

        var alreadyAddedFirst = false;

        foreach (var overtimeCollect in overtimeCollects)
        {
            if (!alreadyAddedFirst)
            {
                tooltip.Append(overtimeCollect.GetTooltip(language, erpSystemSettings, showMainInformation, srcId,
                    newLine, showReceivedLeftBar));
                alreadyAddedFirst = true;
            }
            else
            {
                var additionalRow =
                    overtimeCollect.GetTooltip(language, erpSystemSettings, showMainInformation, srcId, newLine,
                        showReceivedLeftBar);
                // Copies from index 11 to the end, so a 30-character row adds its last 19
                // characters. A row shorter than 11 characters gives a negative count, and Append
                // throws.
                tooltip.Append(additionalRow, startIndex: 11, count: additionalRow.Length - 11);
            }
        }

        return tooltip.ToString();
    }
}
