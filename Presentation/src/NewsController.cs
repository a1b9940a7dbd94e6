/*
 * Exposes news articles over HTTP by turning each request into a mediator command or query and
 * mapping the returned Result to a status code. Failed results are answered with the result's own
 * status code and its errors, and successful payloads are returned as the body. The list and
 * single-item responses then get an absolute image link built by GetImageUrl. That link points
 * back at GetImageByNewsId on the host set in configuration. Attachment, comment, import-preview
 * and read-tracking endpoints pass through to the mediator the same way.
 */
using Application.Core.Authorization;
using Application.Core.Configuration;
using Application.CaApplication.News.Commands;
using Application.CaApplication.News.Queries;
using Application.CaWebAPI.Resources;
using Domain.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;

namespace Presentation.Controllers;

/// <summary>
/// The class policy applies to every action, so actions that add CanNewsEdit require both policies
/// to pass.
/// </summary>
[Route("api/{controller}")]
[Authorize(Policy = AuthRoles.CanNewsView)]
public class NewsController : CoreController
{
    /// <summary>
    /// Holds only the scheme, host and port used by GetImageUrl; it is built once per controller
    /// instance from configuration.
    /// </summary>
    private readonly UriBuilder _apiUriBuilder;

    public NewsController(IOptions<BackgroundTaskOptions> configuration)
    {
        // A malformed configured value makes UriBuilder throw, so the controller cannot be
        // constructed.
        _apiUriBuilder = new(configuration.Value.EPracownikApiPath);
    }

    [HttpPut]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public async Task<IActionResult> CreateNews([FromBody] NewsResource resource)
    {
        // On success the result's value is the new news id.
        Result<int> result = await Mediator.Send(new CreateNewsCommand(resource));
        if (result.Failed)
        {
            // This failure always answers 400, whatever StatusCode the result carries.
            return BadRequest(new { result.Errors });
        }

        // Produces 201 with a Location header routed to GetNewsById for the new id, and also sends
        // that id as the body.
        return CreatedAtAction(nameof(GetNewsById), "news", new { id = result.Value }, result.Value);
    }

    [HttpPut("{id}")]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public async Task<IActionResult> UpdateNews(int id, [FromBody] NewsResource resource)
    {
        Result<int> result = await Mediator.Send(new UpdateNewsCommand(id, resource));
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        return Ok(result.Value);
    }

    [HttpDelete("{id}")]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public async Task<IActionResult> DeleteNewsById(int id, CancellationToken cancellationToken)
    {
        // Success yields an empty 200; any failure passes through the result's own status code.
        Result result = await Mediator.Send(new DeleteNewsByIdCommand(id), cancellationToken);
        if (result.Succeeded)
        {
            return Ok();
        }

        return StatusCode(result.StatusCode, new { result.Errors });
    }

    [HttpGet("editor")]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public async Task<IActionResult> GetNewsListForEditors(CancellationToken cancellationToken)
    {
        Result<NewsListResponse[]> result = await Mediator.Send(GetNewsListEditorsQuery.Instance, cancellationToken);
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        // Items are changed in place after the query, so each one gets an image URL whether or not
        // an image exists for it.
        foreach (NewsListResponse item in result.Value)
        {
            item.ImageUrl = GetImageUrl(item.Id);
        }

        return Ok(result.Value);
    }

    [HttpGet("unseen")]
    public async Task<IActionResult> GetUnseenNews(CancellationToken cancellationToken)
    {
        var result = await Mediator.Send(GetUnseenNewsQuery.Instance, cancellationToken);
        // The whole mediator result object is serialized as the 200 body, whether or not it
        // succeeded.
        return Ok(result);
    }

    [HttpGet]
    public async Task<IActionResult> GetNewsList(CancellationToken cancellationToken)
    {
        Result<NewsListResponse[]> result = await Mediator.Send(GetNewsListQuery.Instance, cancellationToken);
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        foreach (NewsListResponse item in result.Value)
        {
            item.ImageUrl = GetImageUrl(item.Id);
        }

        return Ok(result.Value);
    }

    [HttpGet("mark-as-read")]
    public async Task<IActionResult> SetAllMarkAsRead(CancellationToken cancellationToken)
    {
        try
        {
            // The command's return value is ignored; only a thrown exception turns into a 500
            // carrying the exception message.
            await Mediator.Send(SetAllNewsAsWatchedCommand.Instance, cancellationToken);
            return Ok();
        }
        catch (Exception ex)
        {
            return StatusCode(500, new { ex.Message });
        }
    }

    [HttpGet("{id}")]
    public async Task<IActionResult> GetNewsById(int id, CancellationToken cancellationToken)
    {
        // The image URL is filled in only after a successful lookup.
        Result<NewsByIdResponse> result = await Mediator.Send(new GetNewsByIdQuery(id), cancellationToken);
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        NewsByIdResponse value = result.Value;
        value.ImageUrl = GetImageUrl(value.Id);

        return Ok(value);
    }

    [HttpGet("editor/{id}")]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public async Task<IActionResult> GetNewsByIdForEditor(int id, CancellationToken cancellationToken)
    {
        Result<NewsEditorByIdResponse> result = await Mediator.Send(new GetNewsEditorByIdQuery(id), cancellationToken);

        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        NewsEditorByIdResponse value = result.Value;
        value.ImageUrl = GetImageUrl(value.Id);

        return Ok(value);
    }

    /// <summary>
    /// Always answers 200 once the command completes.
    /// </summary>
    [HttpPost("{id}/link-click")]
    public async Task<IActionResult> TrackLinkClick(int id, CancellationToken cancellationToken)
    {
        await Mediator.Send(new TrackNewsLinkClickCommand(id), cancellationToken);
        return Ok();
    }

    [HttpPost("comment")]
    public async Task<IActionResult> AddNewsComment([FromBody] Application.CaApplication.News.Commands.Comments.AddNewsCommentCommand command, CancellationToken cancellationToken)
    {
        Result result = await Mediator.Send(command, cancellationToken);
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        return Ok();
    }

    [HttpDelete("comment/{newsId}")]
    public async Task<IActionResult> RemoveNewsComment(int newsId, CancellationToken cancellationToken)
    {
        Result result = await Mediator.Send(new Application.CaApplication.News.Commands.Comments.RemoveNewsCommentCommand(newsId), cancellationToken);
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        return Ok();
    }

    /// <summary>
    /// The int constraint keeps non-numeric segments from matching this route and the download
    /// route below.
    /// </summary>
    [HttpGet("attachment/{newsId:int}")]
    public Task<IActionResult> GetAttachmentListForNews(int newsId, CancellationToken cancellationToken)
    {
        return FromResultAsync(Mediator.Send(new Application.CaApplication.News.Queries.Attachments.GetNewsAttachmentListQuery(newsId), cancellationToken));
    }

    [HttpGet("attachment/{attachmentId:int}/download")]
    public async Task<IActionResult> DownloadAttachmentById(int attachmentId, CancellationToken cancellationToken)
    {
        Result<Application.CaApplication.News.Queries.Attachments.NewsAttachmentFileData> result = await Mediator.Send(new Application.CaApplication.News.Queries.Attachments.GetAttachmentFileDownloadQuery(attachmentId), cancellationToken);
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        // The attachment's Type value is passed as the download file name, and the content is
        // always sent as a generic binary stream.
        return File(result.Value.File, "application/octet-stream", result.Value.Type);
    }

    [HttpPost("attachment/{newsId:int}")]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public Task<IActionResult> AddNewAttachmentForNews(int newsId, [FromForm] IFormFile file, CancellationToken cancellationToken)
    {
        return FromResultAsync(Mediator.Send(new Application.CaApplication.News.Commands.Attachments.AddNewsAttachmentCommand(newsId, file), cancellationToken));
    }

    [HttpDelete("attachment/{attachmentId:int}")]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public Task<IActionResult> RemoveAttachmentById(int attachmentId, CancellationToken cancellationToken)
    {
        return FromResultAsync(Mediator.Send(new Application.CaApplication.News.Commands.Attachments.RemoveNewsAttachmentCommand(attachmentId), cancellationToken));
    }

    [HttpPost("import-preview")]
    [Authorize(Policy = AuthRoles.CanNewsEdit)]
    public Task<IActionResult> PreviewNewsImportFromFile([FromForm] NewsImportFromFileResource resource, CancellationToken cancellationToken)
    {
        return FromResultAsync(Mediator.Send(new PreviewNewsImportCommand(resource), cancellationToken));
    }

    [HttpGet("image/{id}")]
    public async Task<IActionResult> GetImageByNewsId(int id, CancellationToken cancellationToken)
    {
        Result<byte[]> result = await Mediator.Send(new GetImageByNewsIdQuery(id), cancellationToken);
        if (result.Failed)
        {
            return StatusCode(result.StatusCode, new { result.Errors });
        }

        // Bytes are always labelled as WebP, whatever format was stored.
        return File(result.Value, "image/webp");
    }

    /// <summary>
    /// Builds an absolute link to GetImageByNewsId from the configured scheme, host and port,
    /// dropping any path in the configured URI. UriBuilder reports the scheme's default port when
    /// none is given, so an https base without a port yields host:443. For news 7 the link is the
    /// image/7 route on that host.
    /// </summary>
    private string GetImageUrl(int newsId) => Url.Action(nameof(GetImageByNewsId), "news", new { id = newsId }, _apiUriBuilder.Scheme, $"{_apiUriBuilder.Host}:{_apiUriBuilder.Port}");
}
