/*
 * Builds the HTML body of an e-mail that lists the users whose schedules failed to export. A
 * private constructor and the static Create factory mean Body is filled once, from
 * GetBodyTemplate. That method joins fixed HTML fragments into a centred, bordered table: an
 * optional logo, the title, one block per distinct start date, and a closing link to the portal's
 * hash route. Each entry shows the user's display name and department from the user cache, both
 * HTML-encoded.
 */
using Domain;
using Application.Core.Container;

namespace Application.Core.Repositories.Calendar;

public class ScheduleExportErrorEmailBody
{
    /// <summary>
    /// The private setter means only Create assigns this value.
    /// </summary>
    public string Body { get; private set; }

    /// <summary>
    /// Being private, this forces callers to go through Create.
    /// </summary>
    private ScheduleExportErrorEmailBody()
    {
    }

    public static ScheduleExportErrorEmailBody Create(ICache userCache, Guid companyId, List<PatternPeriodApplicationUser> schedules, string title, string baseUrl, string companyLogoLink)
    {
        var emailBody = new ScheduleExportErrorEmailBody
        {
            Body = GetBodyTemplate(userCache, companyId, title, baseUrl, companyLogoLink, schedules)
        };

        return emailBody;
    }

    /// <summary>
    /// Builds the HTML of the export-error e-mail, grouping users by start date in ascending order.
    /// </summary>
    private static string GetBodyTemplate(ICache userCache, Guid companyId, string title, string baseUrl, string companyLogoLink, List<PatternPeriodApplicationUser> schedules)
    {
        // Ensures a single slash before the hash route, e.g. a base URL ending in "/app" becomes
        // "/app/#/". An empty baseUrl throws on the index.
        var newBaseUrl = baseUrl;

        if (newBaseUrl[^1] != '/')
        {
            newBaseUrl += "/";
        }

        newBaseUrl += "#/";

        var parentTable = @"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

        // The logo image is left out when no link is given.
        if (string.IsNullOrWhiteSpace(companyLogoLink) is false)
        {
            parentTable += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
        }

        // This closes the title block. The div opened at the end stays open for the date blocks
        // and the portal link, and is closed in the last fragment.
        parentTable += $@"<div style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            {title}
                          </div>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            ";

        // Time of day is dropped, so several schedules on one date share a heading.
        var allErrorsDates = schedules.Select(v => v.StartDate.Date).Distinct().OrderBy(c => c);

        // Dates come in ascending order, so the earliest date is listed first.
        foreach (var day in allErrorsDates)
        {
            // Numbering restarts at 1 for every date.
            var indexNumber = 1;

            parentTable +=
                $@"
                      <div style=""text-align: start;"">
                        <div style=""text-align: center;"">
                          <strong>{day:yyyy-MM-dd}</strong>
                        </div>
";

            // The whole list is scanned again for each date. Within one date, entries keep the
            // order of the schedules list.
            var errorsAtDate = schedules.Where(c => c.StartDate.Date == day);

            foreach (var scheduleError in errorsAtDate)
            {
                // Users missing from the cache are skipped and do not use up a number, so a date
                // heading can appear with no entries.
                var user = userCache.FindUser(scheduleError.UserId);

                if (user is null)
                {
                    continue;
                }

                // The department shown is the one the user has in the given company.
                parentTable +=

                    $@"
                       <ul style=""padding-left: 0px;"">
                        <li style=""font-size: 16px;display: flex;"">
                          <span style=""width: 100%;"">{indexNumber}. {System.Net.WebUtility.HtmlEncode(user.DisplayName)}</span>
                          <div style=""width: 100%;""></div>
                          <span style=""font-size: 14px;font-weight: 300;"">{System.Net.WebUtility.HtmlEncode(user.GetDepartment(companyId))}</span>
                        </li>
                       </ul>
";
                indexNumber++;
            }

            // Closes the left-aligned div that was opened for this date's block.
            parentTable += @"
                    </div>
";
        }

        // The link points to the normalised base URL with its "#/" suffix.
        parentTable += $@"
                      <div style=""text-align:left"">
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.54);font-size:11px;line-height:18px;padding-top:12px;text-align:center"">
                          <div>
                            <a href=""{newBaseUrl}"">Przejdź do portalu</a>
                          </div>
                        </div>
                      </div>
                        ";

        // Closes the content div, the bordered div, the table cell and the outer table that were
        // opened in the first fragment.
        parentTable += @"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

        return parentTable;
    }
}
