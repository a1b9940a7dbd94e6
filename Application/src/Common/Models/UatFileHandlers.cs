/*
 * One class answers all six UAT file requests. UatFiles selects a user application's attachments
 * whose name ends in .xml or .xsd, so the upload, delete and list requests never touch its other
 * attachments. Add stages a new attachment without saving it. Each write handler then commits with
 * a single SaveChangesAsync, so an upload's removals and its new file are saved together.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Application.Common.Models;

/// <summary>
/// Declaration (UAT) files are kept in the database as attachments of their request: the XML
/// declarations and their XSD schemas, found by the file name under which they were uploaded.
/// </summary>
public sealed class UatFileHandlers(IAppDbContext context) :
    IRequestHandler<UploadUatFileCommand, int>,
    IRequestHandler<AddUatFileCommand>,
    IRequestHandler<DeleteUatCommand>,
    IRequestHandler<DownloadUatSintResponseQuery, List<UserApplicationUatFile>>,
    IRequestHandler<DownloadUatXmlFileQuery, DatabaseFileResponse>,
    IRequestHandler<DownloadUatXsdFileQuery, DatabaseFileResponse>
{
    /// <summary>
    /// These are read by index in UatFiles, so adding an extension also needs its own EndsWith
    /// there.
    /// </summary>
    private static readonly string[] Extensions = [".xml", ".xsd"];

    /// <summary>The uploaded file replaces the declaration files the request had.</summary>
    public async Task<int> Handle(UploadUatFileCommand request, CancellationToken cancellationToken)
    {
        context.UserApplicationAttachments.RemoveRange(await UatFiles(request.UserApplicationId).ToListAsync(cancellationToken));
        // The new attachment's Id is read only after SaveChangesAsync has stored the row.
        var attachment = await Add(request.UserApplicationId, request.File, cancellationToken);
        await context.SaveChangesAsync(cancellationToken);
        return attachment.Id;
    }

    /// <summary>
    /// Existing files stay. A name already present is stored again, and Download then returns the
    /// newer copy.
    /// </summary>
    public async Task Handle(AddUatFileCommand request, CancellationToken cancellationToken)
    {
        await Add(request.UserApplicationId, request.File, cancellationToken);
        await context.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Removes only the request's UAT files with exactly this name; when nothing matches, nothing
    /// is removed and no error is raised.
    /// </summary>
    public async Task Handle(DeleteUatCommand request, CancellationToken cancellationToken)
    {
        context.UserApplicationAttachments.RemoveRange(await UatFiles(request.UserApplicationId)
            .Where(a => a.FileName == request.FileName).ToListAsync(cancellationToken));
        await context.SaveChangesAsync(cancellationToken);
    }

    public Task<List<UserApplicationUatFile>> Handle(DownloadUatSintResponseQuery request, CancellationToken cancellationToken) =>
        UatFiles(request.UserApplicationId)
            .Select(a => new UserApplicationUatFile { UserApplicationId = a.UserApplicationId!.Value, FileName = a.FileName })
            .ToListAsync(cancellationToken);

    /// <summary>
    /// The name arrives without an extension, so "a" looks up "a.xml". Download searches the
    /// attachments of all requests, not just one.
    /// </summary>
    public Task<DatabaseFileResponse> Handle(DownloadUatXmlFileQuery request, CancellationToken cancellationToken) =>
        Download(request.FileName + ".xml", cancellationToken);

    public Task<DatabaseFileResponse> Handle(DownloadUatXsdFileQuery request, CancellationToken cancellationToken) =>
        Download(request.FileName + ".xsd", cancellationToken);

    private IQueryable<UserApplicationAttachment> UatFiles(int userApplicationId) =>
        context.UserApplicationAttachments.Where(a => a.UserApplicationId == userApplicationId &&
            (a.FileName.EndsWith(Extensions[0]) || a.FileName.EndsWith(Extensions[1])));

    /// <summary>
    /// Copies the whole upload into memory and keeps only the file-name part of the client's path.
    /// The content type falls back to application/xml when it is null.
    /// </summary>
    private async Task<UserApplicationAttachment> Add(int userApplicationId, IFormFile file, CancellationToken cancellationToken)
    {
        using var content = new MemoryStream();
        await file.CopyToAsync(content, cancellationToken);
        var attachment = new UserApplicationAttachment
        {
            FileName = Path.GetFileName(file.FileName),
            UserApplicationId = userApplicationId,
            Attachment = new Attachment { File = content.ToArray(), Size = file.Length, Type = file.ContentType ?? "application/xml" },
        };
        context.UserApplicationAttachments.Add(attachment);
        return attachment;
    }

    private async Task<DatabaseFileResponse> Download(string fileName, CancellationToken cancellationToken)
    {
        // Among attachments with this exact name, the one with the highest Id wins. Attachment is
        // included because the bytes live there. When nothing matches, NotFoundException carries
        // the name.
        var file = await context.UserApplicationAttachments.Include(a => a.Attachment)
            .Where(a => a.FileName == fileName).OrderByDescending(a => a.Id).FirstOrDefaultAsync(cancellationToken)
            ?? throw new NotFoundException(fileName, fileName);
        return new DatabaseFileResponse { FileName = file.FileName, ContentType = file.Attachment.Type, Content = file.Attachment.File };
    }
}
