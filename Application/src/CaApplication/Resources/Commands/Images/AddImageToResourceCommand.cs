/*
 * Accepts a base64-encoded image for a resource, checks that the resource belongs to the caller's
 * company, stores the decoded bytes as a ResourceImage and can mark it as the resource's base
 * image. The validator's MustAsync rule looks up the resource by id and the current user's
 * company. The handler strips an optional webp data-URL prefix, decodes the bytes, inserts the
 * image and saves, and only then points the resource's BaseImageId at the new id. Any exception is
 * logged and returned as a BadRequest failure carrying the exception message.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Models.Dto;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Commands.Images;

public sealed record AddImageToResourceCommand(
    Base64File File,
    int ResourceId,
    bool BaseImage) : ResourceApplicationOperation, ICommand;

public sealed class AddImageToResourceCommandValidator : AbstractValidator<AddImageToResourceCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public AddImageToResourceCommandValidator(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;

        RuleFor(x => x.ResourceId).MustAsync(ResourceExistsAsync).WithMessage("Resource does not exist");
    }

    /// <summary>
    /// True only when a resource with this id exists and its CompanyId matches the company returned
    /// by GetCompanyIdOrThrow for the current user.
    /// </summary>
    private Task<bool> ResourceExistsAsync(int resourceId, CancellationToken cancellationToken = default)
    {
        return  _context.Resources.AnyAsync(x => x.Id == resourceId && x.CompanyId == _currentUserService.GetCompanyIdOrThrow(),cancellationToken);
    }
}

public sealed class AddImageToResourceHandler : ICommandHandler<AddImageToResourceCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IDateTime _dateTime;
    private readonly ILogger<AddImageToResourceHandler> _logger;

    /// <summary>
    /// Only this exact prefix is removed. Any other data-URL header, such as a png one, reaches
    /// Convert.FromBase64String unchanged and fails on its ':' character.
    /// </summary>
    private const string DataPrefix = "data:image/webp;base64,";

    public AddImageToResourceHandler(IAppDbContext context, ICurrentUserService currentUserService, IDateTime dateTime,
        ILogger<AddImageToResourceHandler> logger)
    {
        _context = context;
        _currentUserService = currentUserService;
        _dateTime = dateTime;
        _logger = logger;
    }

    public  async Task<Result> Handle(AddImageToResourceCommand command, CancellationToken cancellationToken)
    {
        try 
        {
            var userId = _currentUserService.GetUserIdOrThrow();

            ReadOnlySpan<char> span = command.File.Content.AsSpan();

            // The comparison ignores case. For example, "DATA:image/webp;base64,AAAA" becomes
            // "AAAA", and a bare "AAAA" is left as it is.
            if (span.StartsWith(DataPrefix.AsSpan(), StringComparison.OrdinalIgnoreCase))
                span = span[DataPrefix.Length..];

            // Malformed base64 throws a FormatException here, which the catch below turns into a
            // BadRequest.
            var bytes = Convert.FromBase64String(span.ToString());

            var resourceImage = new ResourceImage
            {
                FileName = command.File.FileName,
                Bytes = bytes,
                CreatedAt = _dateTime.Now,
                CreatedBy = userId,
                ResourceId = command.ResourceId
            };

            _context.ResourceImages.Add(resourceImage);
            // This save must come before the base-image update, because it is what gives
            // resourceImage.Id its database value.
            await _context.SaveChangesAsync(cancellationToken);

            if (command.BaseImage)
            {
                // ExecuteUpdateAsync sends its own UPDATE statement, separate from the insert
                // saved above. It bypasses the change tracker and matches by id alone.
                await _context.Resources.Where(x => x.Id == command.ResourceId).ExecuteUpdateAsync(x =>
                {
                    x.SetProperty(p => p.BaseImageId, resourceImage.Id);
                }, cancellationToken);
            }
            
            return Result.Success();
        }
        catch (Exception e)
        {
           // The exception message serves as the log text and as the single error returned to the
           // caller.
           _logger.LogError(e, e.Message);
           return Result.Failure(new [] {e.Message}, HttpStatusCode.BadRequest);
        }
    }
}
