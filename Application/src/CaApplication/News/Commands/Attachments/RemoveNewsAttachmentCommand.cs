/*
 * Deletes a news attachment by id. The validator accepts the id only if the attachment exists and
 * its parent news belongs to the current user's company. The handler looks the attachment up by id
 * alone, removes it and saves through the unit of work. A lookup that finds nothing, for example
 * after a removal between validation and handling, gives a BadRequest failure rather than an
 * exception.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using System.Net;
using Domain.TempAbstractions.Messaging;
using FluentValidation;

namespace Application.CaApplication.News.Commands.Attachments
{
    #region Command
    public sealed record RemoveNewsAttachmentCommand(int AttachmentId) : ICommand;
    #endregion

    #region Validator

    public sealed class RemoveNewsAttachmentCommandValidator : FluentValidation.AbstractValidator<RemoveNewsAttachmentCommand>
    {
        private readonly ICurrentUserService _currentUserService;
        private readonly IAppDbContext _context;

        public RemoveNewsAttachmentCommandValidator(ICurrentUserService currentUserService, IAppDbContext context)
        {
            _currentUserService = currentUserService;
            _context = context;

            RuleFor(x => x.AttachmentId)
                .MustAsync(AttachmentExistInCurrentCompany);
        }

        /// <summary>
        /// c.News.CompanyId follows the parent news inside the query. An attachment of another
        /// company fails the rule just like an id that does not exist.
        /// </summary>
        private async Task<bool> AttachmentExistInCurrentCompany(int attachmentId, CancellationToken cancellationToken)
            => await _context.NewsAttachments.AnyAsync(c => c.Id == attachmentId && c.News.CompanyId == _currentUserService.GetCompanyIdOrThrow(), cancellationToken);
    }

    #endregion

    #region Handler

    public sealed class RemoveNewsAttachmentCommandHandler : ICommandHandler<RemoveNewsAttachmentCommand>
    {
        private IAppDbContext _context;
        private IUnitOfWork _unitOfWork;

        public RemoveNewsAttachmentCommandHandler(IAppDbContext context, IUnitOfWork unitOfWork)
        {
            _context = context;
            _unitOfWork = unitOfWork;
        }

        public async Task<Result> Handle(RemoveNewsAttachmentCommand request, CancellationToken cancellationToken)
        {
            // This lookup has no company filter, so the company check exists only in the
            // validator.
            NewsAttachment attachment = await _context.NewsAttachments.Where(x => x.Id == request.AttachmentId)
                .FirstOrDefaultAsync(cancellationToken);

            if (attachment is null)
            {
                return Result.Failure("Attachment not found.", HttpStatusCode.BadRequest);
            }

            _context.NewsAttachments.Remove(attachment);

            // The removal is only staged on the context until this call saves it.
            await _unitOfWork.CompleteAsync(cancellationToken);

            return Result.Success();
        }
    }

    #endregion
}
