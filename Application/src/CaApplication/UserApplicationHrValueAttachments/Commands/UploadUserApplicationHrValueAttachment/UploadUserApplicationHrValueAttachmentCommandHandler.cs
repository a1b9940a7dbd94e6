/*
 * Replaces the file stored for one slot of a user application with an uploaded file. A slot is
 * identified by the application, the HR component model, an optional parent and an order. Inside
 * one database transaction the handler deletes the slot's current attachments, checks that the
 * application and the attachment definition exist, and enforces the definition's size limit. It
 * then saves the file bytes as a new row. A parent id of 0 counts as no parent.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Exceptions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplicationHrValueAttachments.Commands.UploadUserApplicationHrValueAttachment;

public class UploadUserApplicationHrValueAttachmentCommandHandler : IRequestHandler<UploadUserApplicationHrValueAttachmentCommand>
{
    private readonly IAppDbContext _context;

    public UploadUserApplicationHrValueAttachmentCommandHandler(
        IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(UploadUserApplicationHrValueAttachmentCommand request, CancellationToken cancellationToken)
    {
        // support change for 0 value
        request.HrComponentModelParentId = request.HrComponentModelParentId == 0 ? null : request.HrComponentModelParentId;

        // delete already existing attachments; the removal is committed only with the new file, so a
        // failed check below leaves them in place
        await using var transaction = await _context.Database.BeginTransactionAsync(cancellationToken);
        // All four keys must match, so attachments with the same model but a different order or
        // parent are kept.
        var existingAttachments = await _context.UserApplicationHrValueAttachments.Where(x => x.UserApplicationId == request.UserApplicationId)
            .Where(x => x.HrComponentModelId == request.HrComponentModelId)
            .Where(x => x.HrComponentModelParentId == request.HrComponentModelParentId)
            .Where(x => x.Order == request.Order)
            .ToListAsync(cancellationToken);

        if (existingAttachments.Count > 0)
        {
            _context.UserApplicationHrValueAttachments.RemoveRange(existingAttachments);
            // This save sends the deletes inside the open transaction before the new row is added.
            await _context.SaveChangesAsync(cancellationToken);
        }

        // user application
        var userApplication = await _context.UserApplications.FindAsync(new object?[] { request.UserApplicationId }, cancellationToken: cancellationToken);

        if (userApplication is null)
        {
            throw new NotFoundException(nameof(userApplication), request.UserApplicationId);
        }

        // attachment definition
        var attachmentDefinition = await _context.AttachmentDefinitions.FindAsync(new object?[] { request.AttachmentDefinitionId }, cancellationToken: cancellationToken);

        if (attachmentDefinition is null)
        {
            throw new NotFoundException(nameof(attachmentDefinition), request.AttachmentDefinitionId);
        }

        // 10MB default when size is not specified, otherwise Size in kB specified in the definition
        var maxSize = attachmentDefinition.Size.HasValue ? (attachmentDefinition.Size.Value * 1024) : 10 * 1024 * 1024;
        // Example: a definition Size of 2048 gives 2,097,152 bytes, so a 3 MB upload throws; with
        // no Size the limit is 10,485,760 bytes.
        if (request.File.Length > maxSize)
        {
            throw new SepException("Max file size exceeded.");
        }

        using (var ms = new MemoryStream())
        {
            await request.File.CopyToAsync(ms, cancellationToken);
            // The whole upload is buffered in memory and stored as a byte array in the row.
            var p = ms.ToArray();

            // The application is linked through its navigation property, while the definition is
            // linked by id only.
            var userAttachment = new UserApplicationHrValueAttachment
            {
                FileName = request.File.FileName,
                Size = request.File.Length,
                File = p,
                Type = request.File.ContentType,
                HrComponentModelId = request.HrComponentModelId,
                HrComponentModelParentId = request.HrComponentModelParentId,
                UserApplication = userApplication,
                AttachmentDefinitionId = request.AttachmentDefinitionId,
                Order = request.Order
            };

            _context.UserApplicationHrValueAttachments.Add(userAttachment);
        }

        await _context.SaveChangesAsync(cancellationToken);
        // The commit makes the delete and the insert permanent together; if the save above throws,
        // the transaction is disposed without a commit.
        await transaction.CommitAsync(cancellationToken);
    }
}
