/*
 * Validation rules for AddNewsCommentCommand: content length bounds and a database check that the
 * news id belongs to the current user's company.
 */
using Application.Abstractions;
using FluentValidation;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Commands.Comments;

public class AddNewsCommentCommandValidator : AbstractValidator<AddNewsCommentCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public AddNewsCommentCommandValidator(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
        
        // Bounds are inclusive: an empty string fails, 65536 characters pass, 65537 fail.
        RuleFor(x => x.Content)
            .Length(1, 65536);
        
        RuleFor(x => x.NewsId)
            .MustAsync(IsNewsExist)
            .WithMessage("The specified news does not found");
        
    }

    /// <summary>
    /// Filters by company too, so news from another company is reported as not found.
    /// </summary>
    private Task<bool> IsNewsExist(int newsId, CancellationToken cancellationToken) => _context.News.AnyAsync(x => x.Id == newsId && x.CompanyId == _currentUserService.GetCompanyIdOrThrow(), cancellationToken);
}
