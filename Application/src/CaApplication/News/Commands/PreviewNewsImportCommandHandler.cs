/*
 * Builds a preview of a news import from an uploaded CSV without saving anything, and records
 * every problem in an ImportReportModel that is returned with the preview. Handle checks the file,
 * reads it, and splits it into logical lines with SplitLines. It then finds the columns in the
 * header and lets ParseRows turn the data rows into ParsedNewsRow items, adding an OK or ERROR
 * report row for each one. Card numbers are resolved to users through the schedule repository, and
 * unresolved rows are switched to ERROR. Every failure path still returns Result.Success, so
 * callers must read report.Success rather than the Result state.
 */
using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Application.Core.Container;
using Application.CaApplication.Common.Models;
using Application.CaWebAPI.Resources;
using Application.Core.Repositories.Calendar;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.News.Commands;

/// <summary>
/// Obsługuje preview importu aktualności na podstawie przygotowanego szablonu import.
/// </summary>
internal sealed class PreviewNewsImportCommandHandler : ICommandHandler<PreviewNewsImportCommand, NewsImportPreviewResponse>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IScheduleRepository _scheduleRepository;
    private readonly ICache _cache;

    private const string RequiredColumnCardNumber = "numer karty rcp";
    private const string RequiredColumnLink = "link";
    private const string ColumnLinkTitle = "tytuł linku";
    private const string ColumnMessage = "wiadomość";
    private const string ColumnPostTitle = "tytuł postu";
    private const string EntryTypeNews = "news";
    private const string StatusOk = "OK";
    private const string StatusError = "ERROR";

    public PreviewNewsImportCommandHandler(
        ICurrentUserService currentUserService,
        IScheduleRepository scheduleRepository,
        ICache cache)
    {
        _currentUserService = currentUserService;
        _scheduleRepository = scheduleRepository;
        _cache = cache;
    }

    public async Task<Result<NewsImportPreviewResponse>> Handle(PreviewNewsImportCommand request, CancellationToken cancellationToken)
    {
        var report = new ImportReportModel();
        var file = request.Model.File;

        if (file is null || file.Length == 0)
        {
            // FailedEntries is set by hand on these early exits because there are no report rows
            // yet for FinalizeSummary to count.
            AddIssue(report, "empty_file", "Plik importu jest pusty.");
            report.Summary.FailedEntries = 1;
            report.Success = false;
            return Result.Success(CreateEmptyPreview(report));
        }

        var extension = Path.GetExtension(file.FileName);
        if (!NewsImportFileReader.IsSupportedExtension(extension))
        {
            AddIssue(report, "unsupported_file_extension", "Obsługiwany format pliku to .csv.");
            report.Summary.FailedEntries = 1;
            report.Success = false;
            return Result.Success(CreateEmptyPreview(report));
        }

        string content;
        try
        {
            content = await NewsImportFileReader.ReadAsCsvContentAsync(file, cancellationToken);
        }
        catch (InvalidDataException ex)
        {
            AddIssue(report, "invalid_file_content", ex.Message);
            report.Summary.FailedEntries = 1;
            report.Success = false;
            return Result.Success(CreateEmptyPreview(report));
        }

        // Quoted fields may contain line breaks, so the content is split with SplitLines, which
        // tracks quotes, rather than with a plain line split.
        var lines = SplitLines(content);
        if (lines.Count == 0)
        {
            AddIssue(report, "empty_file", "Plik importu nie zawiera danych.");
            report.Summary.FailedEntries = 1;
            report.Success = false;
            return Result.Success(CreateEmptyPreview(report));
        }

        // The delimiter is chosen from the header line only, and that same delimiter is then used
        // for every data row.
        var delimiter = NewsImportFileReader.ResolveDelimiter(lines[0]);
        var headers = NewsImportFileReader
            .ParseDelimitedLine(lines[0], delimiter)
            .Select(NewsImportFileReader.NormalizeHeader)
            .ToList();

        // FindIndex returns the first matching column, or -1 when none matches; optional columns
        // may stay at -1 and are still passed to GetCell.
        var employeeNumberIndex = headers.FindIndex(IsCardNumberHeader);
        var linkIndex = headers.FindIndex(IsLinkHeader);
        var linkTitleIndex = headers.FindIndex(column => column == ColumnLinkTitle);
        var messageIndex = headers.FindIndex(column => column == ColumnMessage);
        var postTitleIndex = headers.FindIndex(column => column == ColumnPostTitle);

        if (employeeNumberIndex < 0 || linkIndex < 0)
        {
            // Row number 1 refers to the header line.
            AddIssue(report, "missing_required_columns", "Brak wymaganych kolumn: 'numer karty rcp' i/lub 'link'.", rowNumber: 1);
            report.Summary.FailedEntries = 1;
            report.Success = false;
            return Result.Success(CreateEmptyPreview(report));
        }

        var parsedRows = ParseRows(report, lines, delimiter, employeeNumberIndex, linkIndex, linkTitleIndex, messageIndex, postTitleIndex);

        // If no row is valid, FinalizeSummary counts only ERROR rows, so a file that has a header
        // but only blank rows ends with Success true and zero imported entries.
        if (parsedRows.Count == 0)
        {
            FinalizeSummary(report);
            return Result.Success(CreateEmptyPreview(report));
        }

        var requestIdentity = _currentUserService.GetCompanyAndUserIdOrThrow();
        // The metadata is resolved from all lines, including the header, and it provides the
        // preview title and content template.
        var importMetadata = NewsImportFileReader.ResolveMetadata(lines);
        // Duplicates were already rejected case-insensitively in ParseRows, so each card number is
        // sent to the repository once.
        var employeeNumbers = parsedRows.Select(row => row.EmployeeNumber).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        // Cards are looked up as of today for the current company. When several cards share a
        // CardId (compared case-insensitively), the first card's UserId is used.
        var usersMap = (await _scheduleRepository.GetUsersCards(
                employeeNumbers,
                Domain.Helpers.Constants.HrElements.UserCardElementName(),
                requestIdentity.CompanyId,
                DateTime.Today))
            .GroupBy(card => card.CardId, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First().UserId, StringComparer.OrdinalIgnoreCase);

        var personalizationPreview = new List<NewsImportPersonalizationPreviewRow>();

        foreach (var parsedRow in parsedRows)
        {
            // ParseRows already added an OK report row for this row, so MarkRowAsError turns it
            // into ERROR instead of adding a second row.
            if (!usersMap.TryGetValue(parsedRow.EmployeeNumber, out var userId) || string.IsNullOrWhiteSpace(userId))
            {
                AddIssue(report, "employee_not_found", $"Nie znaleziono użytkownika dla numeru kadrowego: {parsedRow.EmployeeNumber}", parsedRow.RowNumber, parsedRow.EmployeeNumber);
                MarkRowAsError(report, parsedRow.RowNumber, "Nie znaleziono użytkownika dla numeru kadrowego.");
                continue;
            }

            // A user missing from the cache still gets a preview row, with an empty display name.
            var userInfo = _cache.FindUser(userId);
            personalizationPreview.Add(new NewsImportPersonalizationPreviewRow(
                parsedRow.RowNumber,
                parsedRow.EmployeeNumber,
                userId,
                userInfo?.DisplayName ?? string.Empty,
                parsedRow.Link,
                parsedRow.LinkTitle,
                parsedRow.Message,
                parsedRow.PostTitle));
        }

        // Different card numbers can resolve to the same user, and only the row with the highest
        // row number is kept for that user. For example, if rows 3 and 5 both resolve to user U,
        // only row 5 remains. The dropped row keeps its OK status in the report.
        var persistableUsers = personalizationPreview
            .GroupBy(item => item.UserId, StringComparer.Ordinal)
            .Select(group => group.OrderBy(item => item.RowNumber).Last())
            .OrderBy(item => item.RowNumber)
            .ToList();

        var response = new NewsImportPreviewResponse(
            importMetadata.Title,
            importMetadata.ContentTemplate,
            NewsType.News,
            NewsPriority.Normal,
            null,
            null,
            null,
            null,
            string.Empty,
            persistableUsers,
            report);

        // The summary is computed after the user lookup so that rows switched to ERROR are
        // counted. The `with` assigns the same report object that is already in the response.
        FinalizeSummary(report);
        return Result.Success(response with { Report = report });
    }

    /// <summary>
    /// Every early exit uses a fixed title, a "{{link}}" template and an empty user list, so the
    /// caller still receives a full response shape alongside the report.
    /// </summary>
    private static NewsImportPreviewResponse CreateEmptyPreview(ImportReportModel report) =>
        new("Import aktualności", "{{link}}", NewsType.News, NewsPriority.Normal, null, null, null, null, string.Empty, new List<NewsImportPersonalizationPreviewRow>(), report);

    /// <summary>
    /// Rows are checked in order: blank rows are skipped, then card number, then link, then
    /// duplicates. A row lacking both card number and link therefore gets only the
    /// missing_employee_number issue.
    /// </summary>
    private static List<ParsedNewsRow> ParseRows(
        ImportReportModel report,
        IReadOnlyList<string> lines,
        char delimiter,
        int employeeNumberIndex,
        int linkIndex,
        int linkTitleIndex,
        int messageIndex,
        int postTitleIndex)
    {
        var parsedRows = new List<ParsedNewsRow>();
        // Only rows that passed the earlier checks are recorded here. The first occurrence of a
        // card number is kept, and later ones, compared case-insensitively, become errors.
        var seenEmployees = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        for (var index = 1; index < lines.Count; index++)
        {
            // The row number is 1-based with the header as 1. SplitLines drops blank lines and
            // joins quoted line breaks, so the number counts logical non-blank lines, not physical
            // lines in the file.
            var rowNumber = index + 1;
            var values = NewsImportFileReader.ParseDelimitedLine(lines[index], delimiter);
            // Rows whose cells are all blank are skipped without any issue or report row.
            if (IsRowEmpty(values))
            {
                continue;
            }

            var employeeNumber = NewsImportFileReader.GetCell(values, employeeNumberIndex);
            var link = NewsImportFileReader.GetCell(values, linkIndex);
            var linkTitle = NewsImportFileReader.GetCell(values, linkTitleIndex);
            var message = NewsImportFileReader.GetCell(values, messageIndex);
            var postTitle = NewsImportFileReader.GetCell(values, postTitleIndex);

            if (string.IsNullOrWhiteSpace(employeeNumber))
            {
                AddIssue(report, "missing_employee_number", "Brak wartości w kolumnie 'numer karty rcp'.", rowNumber);
                AddErrorRow(report, rowNumber, employeeNumber, link, "Brak numeru karty RCP.");
                continue;
            }

            if (string.IsNullOrWhiteSpace(link))
            {
                AddIssue(report, "missing_link", "Brak wartości w kolumnie 'link'.", rowNumber, employeeNumber);
                AddErrorRow(report, rowNumber, employeeNumber, link, "Brak linku.");
                continue;
            }

            if (!seenEmployees.Add(employeeNumber))
            {
                AddIssue(report, "duplicate_employee_number", $"Powtarzający się numer karty RCP: {employeeNumber}", rowNumber, employeeNumber);
                AddErrorRow(report, rowNumber, employeeNumber, link, "Duplikat numeru karty RCP.");
                continue;
            }

            AddSuccessRow(report, rowNumber, employeeNumber, link);

            parsedRows.Add(new ParsedNewsRow(
                rowNumber,
                employeeNumber,
                link,
                linkTitle,
                message,
                postTitle));
        }

        return parsedRows;
    }

    /// <summary>
    /// All counts are derived from the report rows and overwrite any earlier value; Success is true
    /// only when no row has ERROR status.
    /// </summary>
    private static void FinalizeSummary(ImportReportModel report)
    {
        report.Summary.ImportedEntries = report.Rows.Count(row => row.Status == StatusOk);
        report.Summary.FailedEntries = report.Rows.Count(row => row.Status == StatusError);
        report.Summary.SkippedEntries = report.Rows.Count(row => row.Status == "SKIPPED");
        report.Success = report.Summary.FailedEntries == 0;
    }

    /// <summary>
    /// Quote characters toggle inQuotes, so line breaks inside quotes stay in the current line, and
    /// an escaped "" toggles twice and changes nothing. CRLF counts as one break. For example, a,b
    /// CRLF c,"x LF y" gives two lines. Blank and whitespace-only lines are removed at the end.
    /// </summary>
    private static List<string> SplitLines(string content)
    {
        var lines = new List<string>();
        var start = 0;
        var inQuotes = false;
        for (var i = 0; i < content.Length; i++)
        {
            var c = content[i];
            if (c == '"')
            {
                inQuotes = !inQuotes;
            }
            else if (!inQuotes && (c == '\n' || c == '\r'))
            {
                lines.Add(content[start..i]);
                if (c == '\r' && i + 1 < content.Length && content[i + 1] == '\n')
                {
                    i++;
                }

                start = i + 1;
            }
        }

        lines.Add(content[start..]);
        return [.. lines.Where(line => !string.IsNullOrWhiteSpace(line))];
    }

    /// <summary>
    /// Matches "link" exactly or any header that begins with "link " followed by more text. "tytuł
    /// linku" matches neither, so it stays a separate optional column.
    /// </summary>
    private static bool IsLinkHeader(string header) =>
        header == RequiredColumnLink || header.StartsWith("link ", StringComparison.Ordinal);

    /// <summary>
    /// Accepts the required name and several aliases for the card number column. Matching is exact
    /// and ordinal against the normalized header.
    /// </summary>
    private static bool IsCardNumberHeader(string header) =>
        header == RequiredColumnCardNumber
        || header == "numer kadrowy"
        || header == "card number"
        || header == "cardnumber"
        || header == "erp id";

    private static bool IsRowEmpty(IEnumerable<string> values) => values.All(string.IsNullOrWhiteSpace);

    /// <summary>
    /// Finds the report row with this row number; if none exists, it adds a new ERROR row with an
    /// empty card number and link.
    /// </summary>
    private static void MarkRowAsError(ImportReportModel report, int rowNumber, string message)
    {
        var row = report.Rows.FirstOrDefault(item => item.EntryType == EntryTypeNews && item.RowNumber == rowNumber);
        if (row is null)
        {
            AddErrorRow(report, rowNumber, string.Empty, string.Empty, message);
            return;
        }

        row.Status = StatusError;
        row.Message = message;
    }

    /// <summary>
    /// Issues are kept in a list separate from the report rows. An issue is not counted in the
    /// summary unless a matching ERROR row is also added.
    /// </summary>
    private static void AddIssue(
        ImportReportModel report,
        string code,
        string message,
        int? rowNumber = null,
        string? rcpCardNumber = null,
        string severity = "error")
    {
        // Every issue is tagged as a news entry from the server, and severity defaults to "error".
        report.Issues.Add(new ImportIssueModel
        {
            Code = code,
            Message = message,
            RcpCardNumber = rcpCardNumber,
            RowNumber = rowNumber,
            EntryType = EntryTypeNews,
            Source = "server",
            Severity = severity
        });
    }

    private static void AddSuccessRow(ImportReportModel report, int rowNumber, string employeeNumber, string link)
    {
        report.Rows.Add(new ImportRowModel
        {
            Status = StatusOk,
            Message = "Wiersz poprawny",
            EntryType = EntryTypeNews,
            RcpCardNumber = employeeNumber,
            ContextValue = link,
            RowNumber = rowNumber
        });
    }

    private static void AddErrorRow(ImportReportModel report, int rowNumber, string employeeNumber, string link, string message)
    {
        report.Rows.Add(new ImportRowModel
        {
            Status = StatusError,
            Message = message,
            EntryType = EntryTypeNews,
            RcpCardNumber = employeeNumber,
            ContextValue = link,
            RowNumber = rowNumber
        });
    }

    /// <summary>
    /// Holds one validated data row; LinkTitle, Message and PostTitle come from optional columns.
    /// </summary>
    private sealed record ParsedNewsRow(
        int RowNumber,
        string EmployeeNumber,
        string Link,
        string LinkTitle,
        string Message,
        string PostTitle);
}
