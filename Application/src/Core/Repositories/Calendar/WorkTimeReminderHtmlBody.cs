/*
 * Builds the HTML body of an email that reminds about unfinished RCP events, listing people by day
 * with their department and ending with a link to the portal. Create is the only way to get an
 * instance: it calls the private builder once and stores the result in Body, which cannot be set
 * from outside.
 */
namespace Application.Core.Repositories.Calendar
{
    /// <summary>
    /// Represents the HTML body for work time reminder notifications.
    /// Provides functionality for creating and configuring notification templates.
    /// </summary>
    public class WorkTimeReminderHtmlBody
    {
        /// <summary>
        /// Set once by Create and read-only to callers.
        /// </summary>
        public string Body { get; private set; }

        /// <summary>
        /// Creates a new instance of WorkTimeReminderHtmlBody with specified configuration.
        /// </summary>
        /// <param name="reminders">Reminders to list, grouped by day</param>
        /// <param name="baseUrl">Base URL of the application for generating links</param>
        /// <param name="companyLogoLink">URL to company logo image</param>
        /// <returns>Configured WorkTimeReminderHtmlBody instance</returns>
        public static WorkTimeReminderHtmlBody Create(List<WorkTimeReminderModel> reminders, string baseUrl, string companyLogoLink)
        {
            WorkTimeReminderHtmlBody message = new WorkTimeReminderHtmlBody();
            // The template needs the base URL, the optional logo link and the reminders; the order
            // of the arguments differs from Create.
            message.Body = message.GetBodyTemplate(baseUrl, companyLogoLink, reminders);
            return message;
        }

        /// <summary>
        /// Private, so instances come only from Create with Body already filled.
        /// </summary>
        private WorkTimeReminderHtmlBody()
        {
        }

        /// <summary>
        /// Generates the HTML template for the reminder email.
        /// </summary>
        /// <param name="baseUrl">Base URL of the application</param>
        /// <param name="companyLogoLink">URL to company logo</param>
        /// <returns>HTML string with the complete email template</returns>
        private string GetBodyTemplate(string baseUrl, string companyLogoLink, List<WorkTimeReminderModel> reminders)
        {
            var url = baseUrl;

            // baseUrl must be non-empty, since an empty string gives index -1 and throws; the
            // check adds a slash only when one is missing.
            if (url[url.Length - 1] != '/')
            {
                url += "/";
            }

            // Points the link at the hash route root, so a base of "portal" becomes "portal/#/"
            // and "portal/" gives the same.
            url += $"#/";

            var body =
            $@"
            <div style=""padding: 16px;"" align=""center"">
              <table border=""0"" cellpadding=""0"" cellspacing=""0"" style=""padding-bottom:20px;max-width:516px;min-width:220px"">
                <tbody>
                  <tr>
                    <td style=""width:8px"" width=""8""></td>
                    <td>
                      <div align=""center""
                        style=""border-style:solid;border-width:thin;border-color:#dadce0;border-radius:8px;padding:40px 20px"">";

            // The logo image is added only for a non-blank link; the link is inserted as given.
            if (!string.IsNullOrWhiteSpace(companyLogoLink))
            {
                body += $@"<img src=""{companyLogoLink}"" alt=""logo"" height=""50""
                          style=""margin-bottom: 24px;"">";
            }

            body += $@"<div style=""font-family:'Google Sans',Roboto,RobotoDraft,Helvetica,Arial,sans-serif;border-bottom:thin solid #dadce0;color:rgba(0,0,0,0.87);line-height:32px;padding-bottom:24px;text-align:center;word-break:break-word"">
                          <div style=""font-size:24px"">
                            Przypomnienie o niezakończonych zdarzeniach RCP
                          </div>
                        </div>
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;font-size:14px;color:rgba(0,0,0,0.87);line-height:20px;padding-top:20px;text-align:center"">
                            ";

            // Days are compared by their Date part, so reminders at different times on the same
            // day fall into one group.
            var days = reminders.Select(v => v.Day.Date).Distinct().ToList();
            foreach (var day in days)
            {
                // Numbering restarts at 1 for each day.
                var index = 1;
                // Each reminder is matched to exactly one day, so every reminder appears once in
                // the email.
                var usersReminders = reminders.Where(c => c.Day.Date == day);
                foreach (var reminder in usersReminders)
                {
                    // The date heading sits inside each reminder's block, so a day with two
                    // reminders shows its date twice, with entries numbered 1 and 2. Name and
                    // department are HTML-encoded before insertion.
                    body += $@"
                    <div style=""text-align: start;"">
                      <div style=""text-align: center;"">
                        <strong>{day:yyyy-MM-dd}</strong>
                      </div>
                       <ul style=""padding-left: 0px;"">
                        <li style=""font-size: 16px;display: flex;"">
                          <span style=""width: 100%;"">{index}. {System.Net.WebUtility.HtmlEncode(reminder.DisplayName)}</span>
                          <div style=""width: 100%;""></div>
                          <span style=""font-size: 14px;font-weight: 300;"">{System.Net.WebUtility.HtmlEncode(reminder.Department)}</span>
                        </li>
                       </ul>
                    </div>
";

                    index++;
                }
            }


            // The portal link follows the list; with no reminders the email still has its heading
            // and this link.
            body += $@"
                      <div style=""text-align:left"">
                        <div
                          style=""font-family:Roboto-Regular,Helvetica,Arial,sans-serif;color:rgba(0,0,0,0.54);font-size:11px;line-height:18px;padding-top:12px;text-align:center"">
                          <div>
                            <a href=""{url}"">Przejdź do portalu</a>
                          </div>
                        </div>
                      </div>
                        ";
            // Closes the card, cell, row, table and outer div opened at the start of the body.
            body += $@"
                        </div>
                      </div>
                    </td>
                    <td style=""width:8px"" width=""8""></td>
                  </tr>
                </tbody>
              </table>
            </div>";

            return body;
        }
    }
}
