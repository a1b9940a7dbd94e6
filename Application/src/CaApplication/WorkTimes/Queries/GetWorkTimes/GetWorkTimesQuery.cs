/*
 * Lists the work time entries of the current user's company as brief projections, optionally
 * narrowed to one user and to an inclusive date range given as strings. The handler builds the
 * query step by step on its own database context and leaves the filters and the projection to the
 * database. The validator accepts the query only when each non-blank date string converts through
 * ToDateTime.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Domain.Helpers;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimes;

public class GetWorkTimesQuery : IRequest<ICollection<WorkTimeBrief>>
{
    public string? FilterStartDate { get; set; }

    public string? FilterEndDate { get; set; }

    public string? FilterUserId { get; set; }
}

public class GetWorkTimesQueryHandler : IRequestHandler<GetWorkTimesQuery, ICollection<WorkTimeBrief>>, IDisposable
{
    private readonly IServiceScope _scope;
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetWorkTimesQueryHandler(IServiceScopeFactory serviceScopeFactory, ICurrentUserService currentUserService)
    {
        // The context comes from a scope created here and disposed with the handler, so it is not the
        // request's own context.
        _scope = serviceScopeFactory.CreateScope();
        _context = _scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        _currentUserService = currentUserService;
    }

    public void Dispose()
    {
        _scope.Dispose();
    }

    public async Task<ICollection<WorkTimeBrief>> Handle(GetWorkTimesQuery request, CancellationToken cancellationToken)
    {
        // The company comes from the current user service, not from the request, and a missing
        // value stops the query with SepException.
        var companyId = _currentUserService.CompanyId;
        if (companyId == null)
        {
            throw new SepException("CompanyId cannot be null.");
        }

        var workTimesQuery = _context.WorkTimes.AsQueryable().Where(x => x.CompanyId == companyId);

        // An empty user filter returns entries of every user in the company.
        if (!string.IsNullOrEmpty(request.FilterUserId))
        {
            workTimesQuery = workTimesQuery.Where(x => x.UserId == request.FilterUserId);
        }

        if (!string.IsNullOrEmpty(request.FilterStartDate))
        {
            // Both date bounds are inclusive and are compared against the entry's Day.
            workTimesQuery = workTimesQuery.Where(x => x.Day >= request.FilterStartDate.ToDateTime());
        }

        if (!string.IsNullOrEmpty(request.FilterEndDate))
        {
            workTimesQuery = workTimesQuery.Where(x => x.Day <= request.FilterEndDate.ToDateTime());
        }

        // Only Id, Day and UserId are read into each brief.
        return await workTimesQuery.Select(x => new WorkTimeBrief { Id = x.Id, Day = x.Day, UserId = x.UserId }).ToListAsync(cancellationToken);
    }
}

public class GetWorkTimesQueryValidator : AbstractValidator<GetWorkTimesQuery>
{
    public GetWorkTimesQueryValidator()
    {
        When(x => !string.IsNullOrWhiteSpace(x.FilterStartDate), () =>
        {
            RuleFor(p => p.FilterStartDate).Must(BeAValidDate);
        });

        When(x => !string.IsNullOrWhiteSpace(x.FilterEndDate), () =>
        {
            RuleFor(p => p.FilterEndDate).Must(BeAValidDate);
        });
    }

    private bool BeAValidDate(string value)
    {
        // A value is valid exactly when ToDateTime returns a non-null result.
        return value.ToDateTime() != null;
    }
}
