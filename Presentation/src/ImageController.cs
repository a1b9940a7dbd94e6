/*
 * Sends a stored file back to a signed-in caller. The route path goes to the file service, and the
 * bytes it returns are given a content type from their extension and sent with range support.
 */
namespace Presentation.Controllers;

using System;
using System.Threading;
using System.Threading.Tasks;
using Application.CaInfrastructure.Services.File;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;

[Authorize]
[Route("api/{controller}")]
public class ImageController : CoreController
{
    private readonly IHtmlImageService _htmlImageService;
    private readonly IFileService _fileService;

    public ImageController(IHtmlImageService htmlImageService, IFileService fileService)
    {
        _htmlImageService = htmlImageService;
        _fileService = fileService;
    }

    /// <summary>
    /// The catch-all segment keeps slashes, so a nested path such as a/b/c.png arrives as one
    /// string.
    /// </summary>
    [HttpGet("{**path}")]
    public async Task<IActionResult> GetHtmlFile([FromRoute] string path, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return BadRequest();
        }

        try
        {
            var (bytes, extension) = await _fileService.LoadAsync(path, ct);
            if (bytes == null || bytes.Length == 0)
            {
                return NotFound();
            }

            var provider = new FileExtensionContentTypeProvider();
            // The content-type provider maps only file names, so a dummy name is built: an
            // extension of png gives file.png and so image/png.
            var fullFileName = "file." + extension;

            if (!provider.TryGetContentType(fullFileName, out var contentType))
            {
                contentType = "application/octet-stream";
            }

            return File(bytes, contentType, enableRangeProcessing: true);
        }
        catch (Exception ex)
        {
            // Any load failure, not just a missing file, is reported as 404 with the exception
            // message.
            return NotFound(ex.Message);
        }
    }
}
