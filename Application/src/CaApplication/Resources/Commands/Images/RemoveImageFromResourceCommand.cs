/*
 * Removes one image from a resource. The validator accepts the image id only when some resource of
 * the current user's company lists that image. The handler then deletes the image row and clears
 * any resource's base-image reference to it. Both steps run as direct database statements rather
 * than through tracked entities, and any exception is logged and returned as a BadRequest failure.
 */
using Application.Abstractions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Resources.Commands.Images
{
    public sealed record RemoveImageFromResourceCommand(int ImageId) 
        : ResourceApplicationOperation, ICommand;

    public sealed class RemoveImageFromResourceCommandValidator : AbstractValidator<RemoveImageFromResourceCommand>
    {
        private readonly ICurrentUserService _currentUserService;
        private readonly IAppDbContext _context;

        public RemoveImageFromResourceCommandValidator(
            IAppDbContext context,
            ICurrentUserService currentUserService)
        {
            _context = context;
            _currentUserService = currentUserService;

            // A failed check reports the image as missing, so an image owned by another company
            // looks the same as one that does not exist.
            RuleFor(x => x.ImageId)
                .MustAsync(ImageFromCorrectCompany)
                .WithMessage("Image does not exist.");
        }

        private Task<bool> ImageFromCorrectCompany(int imageId, CancellationToken cancellationToken = default)
        {
            // True only if a single resource both contains the image id and belongs to the
            // caller's company; matching the image under one resource and the company under
            // another is not enough.
            return _context.Resources.AnyAsync(x =>
                x.Images.Select(i => i.Id).Contains(imageId) &&
                x.CompanyId == _currentUserService.GetCompanyIdOrThrow(), cancellationToken);
        }
    }

    public sealed class RemoveImageFromResourceCommandHandler : ICommandHandler<RemoveImageFromResourceCommand>
    {
        private IAppDbContext _context;
        private ILogger<RemoveImageFromResourceCommandHandler> _logger;

        public RemoveImageFromResourceCommandHandler(
            IAppDbContext context,
            ILogger<RemoveImageFromResourceCommandHandler> logger)
        {
            _context = context;
            _logger = logger;
        }

        public async Task<Result> Handle(RemoveImageFromResourceCommand command, CancellationToken cancellationToken)
        {
            try
            {
                // ExecuteDeleteAsync issues the delete immediately, without loading entities or
                // waiting for SaveChanges; an id matching no row deletes nothing and still
                // succeeds.
                await _context.ResourceImages
                    .Where(x => x.Id == command.ImageId)
                    .ExecuteDeleteAsync(cancellationToken);

                // Resources that used the removed image as their base image get a null reference
                // instead of pointing at a deleted row.
                await _context.Resources
                    .Where(x => x.BaseImageId == command.ImageId)
                    .ExecuteUpdateAsync(x =>
                        x.SetProperty(p => p.BaseImageId, (int?)null),
                        cancellationToken);

                return Result.Success();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                // The exception message becomes the failure's error text, with BadRequest as the
                // status for every kind of failure.
                return Result.Failure(new[] { ex.Message }, System.Net.HttpStatusCode.BadRequest);
            }
        }
    }
}
