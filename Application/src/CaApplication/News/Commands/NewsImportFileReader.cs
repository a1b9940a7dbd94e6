using System.Text;
using Microsoft.AspNetCore.Http;

namespace Application.CaApplication.News.Commands;

/// <summary>
/// Reads the delimited text file of a news import: one header line, then one line per employee.
/// </summary>
internal static class NewsImportFileReader
{
    private const string DefaultTitle = "Import aktualności";
    private const string DefaultContentTemplate = "{{link}}";
    private const string PostTitleHeader = "tytuł postu";
    private static readonly char[] Delimiters = [';', ',', '\t'];

    public sealed record NewsImportMetadata(string Title, string ContentTemplate);

    public static bool IsSupportedExtension(string? extension) =>
        string.Equals(extension, ".csv", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Reads the file as text (UTF-8 unless a byte order mark says otherwise); a file holding
    /// binary data is refused.
    /// </summary>
    public static async Task<string> ReadAsCsvContentAsync(IFormFile file, CancellationToken cancellationToken)
    {
        await using var stream = file.OpenReadStream();
        using var reader = new StreamReader(stream, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
        var content = await reader.ReadToEndAsync(cancellationToken);

        if (content.Contains('\0'))
            throw new InvalidDataException("Plik importu nie jest plikiem tekstowym CSV.");

        return content;
    }

    /// <summary>
    /// The delimiter that occurs most often in the header line; a semicolon when none occurs.
    /// </summary>
    public static char ResolveDelimiter(string headerLine)
    {
        var best = Delimiters[0];
        var bestCount = 0;
        foreach (var delimiter in Delimiters)
        {
            var count = headerLine.Count(c => c == delimiter);
            if (count > bestCount)
            {
                best = delimiter;
                bestCount = count;
            }
        }

        return best;
    }

    /// <summary>
    /// Splits one line into cells; a cell in double quotes may hold the delimiter, and two double
    /// quotes inside it stand for one.
    /// </summary>
    public static List<string> ParseDelimitedLine(string line, char delimiter)
    {
        var cells = new List<string>();
        var cell = new StringBuilder();
        var inQuotes = false;

        for (var i = 0; i < line.Length; i++)
        {
            var c = line[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    if (i + 1 < line.Length && line[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                inQuotes = true;
            }
            else if (c == delimiter)
            {
                cells.Add(cell.ToString());
                cell.Clear();
            }
            else
            {
                cell.Append(c);
            }
        }

        cells.Add(cell.ToString());
        return cells;
    }

    /// <summary>
    /// Trims the header and lower-cases it, dropping a byte order mark.
    /// </summary>
    public static string NormalizeHeader(string header) =>
        header.Trim().TrimStart('\uFEFF').Trim().ToLowerInvariant();

    /// <summary>
    /// The trimmed cell at the index; empty when the column is missing or the row is shorter.
    /// </summary>
    public static string GetCell(IReadOnlyList<string> values, int index) =>
        index < 0 || index >= values.Count ? string.Empty : values[index].Trim();

    /// <summary>
    /// The post title is the first one given in the file's post title column; the content template
    /// puts each user's link into the post.
    /// </summary>
    public static NewsImportMetadata ResolveMetadata(IReadOnlyList<string> lines)
    {
        if (lines.Count == 0)
            return new NewsImportMetadata(DefaultTitle, DefaultContentTemplate);

        var delimiter = ResolveDelimiter(lines[0]);
        var titleIndex = ParseDelimitedLine(lines[0], delimiter).Select(NormalizeHeader).ToList().IndexOf(PostTitleHeader);

        var title = titleIndex < 0
            ? null
            : lines.Skip(1)
                .Select(line => GetCell(ParseDelimitedLine(line, delimiter), titleIndex))
                .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));

        return new NewsImportMetadata(title ?? DefaultTitle, DefaultContentTemplate);
    }
}
