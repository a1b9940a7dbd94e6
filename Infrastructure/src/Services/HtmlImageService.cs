/*
 * Rewrites rich-text HTML so inline base64 images become files stored through IFileService and
 * referenced by API URLs, then deletes stored images the edit no longer uses. Each data:image src
 * is decoded, checked for size, saved as "<companyId>/html-images/<guid>.<ext>" and replaced with
 * the API prefix plus that path. Afterwards, the API-hosted paths of the old and new HTML are
 * compared, and paths found only in the old HTML are deleted when they lie in the company's own
 * folder. Empty new HTML deletes the company's old images and returns an empty string.
 */
using Application.Core.Configuration;
using Application.CaInfrastructure.Services.File;

using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Infrastructure.Services;

using System.Linq;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

internal sealed class HtmlImageService(IFileService fileService, ILogger<HtmlImageService> logger, IOptions<BackgroundTaskOptions> configuration) : IHtmlImageService
{
    /// <summary>
    /// The limit is 5 * 1024 * 1024 = 5,242,880 decoded bytes. Images that are empty or larger keep
    /// their inline base64 src.
    /// </summary>
    private const int MaxImageBytes = 5 * 1024 * 1024; // 5MB

    /// <summary>
    /// This prefix marks an img src as a stored image, and the text after it is the relative path
    /// given to IFileService. Old HTML saved with a different prefix has its images ignored for
    /// deletion.
    /// </summary>
    private readonly string _apiPath = configuration.Value.EPracownikApiPath + "api/image/";

    public async Task<HtmlString> HandleImageProcessing(HtmlString newHtml, HtmlString oldHtml, System.Guid companyId, CancellationToken ct)
    {
        var html = newHtml.Value;
        var oldHtmlRaw = oldHtml.Value;

        var doc = new HtmlDocument();
        doc.LoadHtml(html);

        var oldDoc = new HtmlDocument();
        oldDoc.LoadHtml(oldHtmlRaw);

        // If new HTML is empty → delete all old images and return empty HTML
        if (string.IsNullOrWhiteSpace(html))
        {
            // Existing images from old HTML
            var existingImages = ExtractExistingImagePaths(oldDoc, _apiPath);

            // Delete all old images
            foreach (var relPath in existingImages)
            {
                // Only paths shaped as this company's id, then "html-images", then a file name are
                // deleted. A src that points at another company or another folder is skipped.
                if (!IsCompanyImagePath(relPath, companyId))
                {
                    logger.LogWarning("Skipped deleting image outside company folder: {Path}", relPath);
                    continue;
                }

                DeleteImage(relPath);
            }

            // Return empty HTML
            return new(string.Empty);
        }

        // SelectNodes returns null when nothing matches, so an empty collection stands in to keep
        // the loop uniform.
        var imgNodes = doc.DocumentNode.SelectNodes("//img[@src]") ?? new HtmlNodeCollection(null);

        foreach (var img in imgNodes)
        {
            Guid guid = Guid.NewGuid();
            string src = img.GetAttributeValue("src", string.Empty);

            // Only data URIs are converted. Existing API URLs and external links stay unchanged.
            if (string.IsNullOrWhiteSpace(src) || !src.StartsWith("data:image/", StringComparison.OrdinalIgnoreCase))
                continue;

            var comma = src.IndexOf(',');
            if (comma <= 0)
                continue;

            // For example, "data:image/png;base64,AAAA" gives meta "image/png;base64" and mime
            // "image/png". The index 5 skips "data:".
            var meta = src[5..comma];
            var semi = meta.IndexOf(';');
            var mime = semi > 0 ? meta[..semi] : meta;

            byte[] bytes;
            try
            {
                // Everything after the first comma is decoded. Malformed base64 is logged and
                // leaves the img unchanged.
                bytes = Convert.FromBase64String(src[(comma + 1)..]);
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "Invalid base64 image skipped.");
                continue;
            }

            if (bytes.Length == 0 || bytes.Length > MaxImageBytes)
            {
                logger.LogWarning("Image skipped (invalid length {Bytes})", bytes.Length);
                continue;
            }

            // Unknown mime types are saved with a "bin" extension rather than rejected.
            var ext = MimeToExt(mime);
            var fileName = $"{guid}.{ext}";
            var subFolder = Path.Combine(companyId.ToString(), "html-images");

            var relPath = await fileService.SaveAsync(subFolder, fileName, bytes); // stored path (relative)
            // The returned relative path may use backslashes. They become '/' for the URL, and
            // both IsCompanyImagePath and Delete split on either kind of slash.
            var apiUrl = _apiPath + relPath.Replace('\\', '/');

            // (1) Replace for display: swap inline base64 with API URL
            img.SetAttributeValue("src", apiUrl);
        }

        // Both sets are taken after the rewrite, so images saved in this call count as current.
        var existingOldImages = ExtractExistingImagePaths(oldDoc, _apiPath);
        var currentImages = ExtractExistingImagePaths(doc, _apiPath);

        // These are images that existed before but are not in the new HTML
        existingOldImages.ExceptWith(currentImages);

        foreach (var relPath in existingOldImages)
        {
            if (!IsCompanyImagePath(relPath, companyId))
            {
                logger.LogWarning("Skipped deleting image outside company folder: {Path}", relPath);
                continue;
            }

            DeleteImage(relPath);
        }

        // (2) Return the transformed HTML string
        return new(doc.DocumentNode.OuterHtml);
    }

    // ---------- helpers ----------
    private static bool IsCompanyImagePath(string relPath, Guid companyId)
    {
        if (string.IsNullOrWhiteSpace(relPath))
            return false;

        var segments = relPath.Split(['/', '\\'], StringSplitOptions.RemoveEmptyEntries);

        // The path must have exactly three segments: the company id, "html-images" and the file
        // name, compared ignoring case.
        return segments.Length == 3
            && string.Equals(segments[0], companyId.ToString(), StringComparison.OrdinalIgnoreCase)
            && string.Equals(segments[1], "html-images", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Collects the path after apiPath for each img whose src starts with it. The set ignores case,
    /// so paths differing only in case count once.
    /// </summary>
    private static HashSet<string> ExtractExistingImagePaths(HtmlDocument html, string apiPath)
    {
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        if (html?.DocumentNode == null)
            return result;

        var nodes = html.DocumentNode.SelectNodes("//img[@src]");

        if (nodes is null)
            return result;

        foreach (var img in nodes)
        {
            string src = img.GetAttributeValue("src", string.Empty);

            if (string.IsNullOrWhiteSpace(src)) 
                continue;

            // We only care about API-hosted images (our backend)
            if (src.StartsWith(apiPath ?? "", StringComparison.OrdinalIgnoreCase))
            {
                // Extract the path relative to the API prefix
                var rel = src[(apiPath ?? "").Length..]
                    .TrimStart('/');
                result.Add(rel);
            }
        }

        return result;
    }

    private void DeleteImage(string relPath)
    {
        try
        {
            // With deleteAll true, every stored extension of the file's base name is removed.
            // Exceptions are logged here so one failed deletion does not stop the others or the
            // returned HTML.
            var wasRemoved = fileService.Delete(relPath, deleteAll: true);

            if (wasRemoved)
                logger.LogInformation("Deleted old image: {Path}", relPath);
            else
                logger.LogDebug("Attempted to delete old image but file not found: {Path}", relPath);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error deleting image: {Path}", relPath);
        }
    }

    /// <summary>
    /// Maps the data URI mime type to a stored extension, with both "image/jpeg" and "image/jpg"
    /// becoming "jpg".
    /// </summary>
    private static string MimeToExt(string mime) => mime switch
    {
        "image/png" => "png",
        "image/jpeg" => "jpg",
        "image/jpg" => "jpg",
        "image/gif" => "gif",
        "image/webp" => "webp",
        _ => "bin"
    };
}
