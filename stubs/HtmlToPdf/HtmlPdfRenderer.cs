// Stand-in for an HTML-to-PDF renderer (none is served here). It lays out no HTML: it takes the
// text of each document (script and style dropped, a line break at <br> and at the end of a block,
// other tags dropped, entities decoded) and writes it word-wrapped into A4 pages with PDFsharp, each
// document from a new page. The font is DejaVu Sans (Debian's fonts-dejavu-core), Liberation Sans
// or Arial, the first found in the usual font folders.
using System.Net;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace HtmlToPdf;

public static class HtmlPdfRenderer
{
    private const double Margin = 50;

    static HtmlPdfRenderer() => GlobalFontSettings.FontResolver = new SystemFontResolver();

    public static byte[] Render(IEnumerable<string> htmlDocuments)
    {
        using var document = new PdfDocument();
        var font = new XFont(SystemFontResolver.Family, 11);
        foreach (var html in htmlDocuments)
        {
            var page = document.AddPage();
            var gfx = XGraphics.FromPdfPage(page);
            var y = Margin;
            foreach (var line in Lines(ToText(html), gfx, font, page.Width.Point - 2 * Margin))
            {
                if (y + font.GetHeight() > page.Height.Point - Margin)
                {
                    gfx.Dispose();
                    page = document.AddPage();
                    gfx = XGraphics.FromPdfPage(page);
                    y = Margin;
                }
                gfx.DrawString(line, font, XBrushes.Black, Margin, y, XStringFormats.TopLeft);
                y += font.GetHeight();
            }
            gfx.Dispose();
        }
        // A PDF needs a page, so no documents give one blank page.
        if (document.PageCount == 0)
            document.AddPage();
        using var stream = new MemoryStream();
        document.Save(stream);
        return stream.ToArray();
    }

    private static string ToText(string html)
    {
        var text = Regex.Replace(html ?? "", @"<(script|style)\b.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        text = Regex.Replace(text, @"\s+", " ");
        text = Regex.Replace(text, @"<br\s*/?>|</(p|div|h[1-6]|li|tr|table|ul|ol)>", "\n", RegexOptions.IgnoreCase);
        text = Regex.Replace(text, @"</t[dh]>", " ", RegexOptions.IgnoreCase);
        return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim();
    }

    private static IEnumerable<string> Lines(string text, XGraphics gfx, XFont font, double width)
    {
        foreach (var paragraph in text.Split('\n'))
        {
            var line = "";
            foreach (var word in paragraph.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var longer = line.Length == 0 ? word : line + " " + word;
                if (line.Length > 0 && gfx.MeasureString(longer, font).Width > width)
                {
                    yield return line;
                    line = word;
                }
                else line = longer;
            }
            yield return line;
        }
    }

    /// <summary>Resolves every typeface to one regular face of a system font.</summary>
    private sealed class SystemFontResolver : IFontResolver
    {
        public const string Family = "Sans";
        private static readonly string[] Names = ["DejaVuSans.ttf", "LiberationSans-Regular.ttf", "arial.ttf"];
        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        private static readonly string[] Folders = ["/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(Home, ".local/share/fonts"),
            Path.Combine(Home, ".fonts"), Environment.GetFolderPath(Environment.SpecialFolder.Fonts)];
        private readonly Lazy<byte[]> font = new(() => File.ReadAllBytes(
            Names.SelectMany(name => Folders.Where(Directory.Exists)
                    .SelectMany(folder => Directory.EnumerateFiles(folder, name, new EnumerationOptions { RecurseSubdirectories = true })))
                .FirstOrDefault()
            ?? throw new FileNotFoundException("No font for PDF pages: install DejaVu Sans (Debian's fonts-dejavu-core)")));

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new(Family);

        public byte[] GetFont(string faceName) => font.Value;
    }
}
