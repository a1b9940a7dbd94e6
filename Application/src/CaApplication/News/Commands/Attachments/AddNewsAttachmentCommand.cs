/*
 * Stores an uploaded file as an attachment of a news item. The validator checks that the news id
 * belongs to a news item of the current user's company. The handler makes no such check itself, so
 * it depends on validation having run first. It buffers the whole upload in memory, creates the
 * attachment from the bytes, their count and the client file name, and saves through the unit of
 * work.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using FluentValidation;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.News.Commands.Attachments;

#region Command

public sealed record AddNewsAttachmentCommand(int NewsId, IFormFile File) : ICommand;

#endregion

#region Validator

public sealed class AddNewsAttachmentCommandValidator : AbstractValidator<AddNewsAttachmentCommand>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;

    public AddNewsAttachmentCommandValidator(ICurrentUserService currentUserService, IAppDbContext context)
    {
        _currentUserService = currentUserService;
        _context = context;

        RuleFor(x => x.NewsId)
            .MustAsync(NewsExistInCurrentCompany);
    }

    /// <summary>
    /// The company id is read inside the query expression. A news id that does not exist or belongs
    /// to another company gives false, so the rule fails.
    /// </summary>
    private async Task<bool> NewsExistInCurrentCompany(int newsId, CancellationToken cancellationToken)
        => await _context.News.AnyAsync(c => c.Id == newsId && c.CompanyId == _currentUserService.GetCompanyIdOrThrow(), cancellationToken);
}

#endregion

#region Handler

public sealed class AddNewsAttachmentCommandHandler : ICommandHandler<AddNewsAttachmentCommand>
{
    private IAppDbContext _context;
    private IUnitOfWork _unitOfWork;

    public AddNewsAttachmentCommandHandler(IAppDbContext context, IUnitOfWork unitOfWork)
    {
        _context = context;
        _unitOfWork = unitOfWork;
    }

    public async Task<Result> Handle(AddNewsAttachmentCommand request, CancellationToken cancellationToken)
    {
        var file = request.File;
        using var stream = new MemoryStream();

        await request.File.CopyToAsync(stream, cancellationToken);
        // The whole upload is held in memory as one array. Its length becomes the stored size, so
        // a 2,048-byte file is saved with size 2048.
        var fileBytes = stream.ToArray();
        var (Content, FileSize, FileName) = (fileBytes, fileBytes.Length, file.FileName);

        var model = NewsAttachment.Create(request.NewsId, Content, FileSize, request.File.FileName);

        _context.NewsAttachments.Add(model);
        
        // The new attachment is only added to the context above, and nothing reaches the database
        // until this call completes.
        await _unitOfWork.CompleteAsync(cancellationToken);

        return Result.Success();
    }
}

#endregion
