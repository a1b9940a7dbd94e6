/*
 * Returns currency request logs as brief rows whose creation time is already formatted as text.
 * The handler parses the request's start date, does the filtering and ordering in the database,
 * and projects straight into CurrencyRequestLogBrief.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CurrencyRequestLogs.Queries.GetCurrencyRequestLogs;

/// <summary>
/// A flat row for the log list; every value is copied from one log entity by the handler below.
/// </summary>
public class CurrencyRequestLogBrief
{
    public int Id { get; set; }
    public string? Url { get; set; }
    public string? No { get; set; }
    public short Status { get; set; }
    /// <summary>
    /// Holds the creation time as text in yyyy-MM-dd HH:mm:ss form on a 24-hour clock, so five past
    /// two in the afternoon shows as 14:05:00.
    /// </summary>
    public string? Created { get; set; }
    public string? Comment { get; set; }
}

/// <summary>
/// Lists currency request logs created at or after the requested start date, newest first.
/// </summary>
public class GetCurrencyRequestLogsQueryHandler : IRequestHandler<GetCurrencyRequestLogsQuery, ICollection<CurrencyRequestLogBrief>>
{
    private readonly IAppDbContext _context;
    public GetCurrencyRequestLogsQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<ICollection<CurrencyRequestLogBrief>> Handle(GetCurrencyRequestLogsQuery request, CancellationToken cancellationToken)
    {
        // The start date is inclusive in the filter below.
        var startDate = request.StartDate.ToDateTime();

        // The ordering runs before the projection, on the DateTime column, so newest-first follows
        // the real time and not the formatted string.
        return await _context.CurrencyRequestLogs
            .Where(x => x.Created >= startDate)
            .OrderByDescending(x => x.Created)
            .Select(x => new CurrencyRequestLogBrief()
            {
                Id = x.Id,
                Url = x.Url,
                Comment = x.Comment,
                No = x.No,
                Status = x.Status,
                Created = x.Created.ToString("yyyy-MM-dd HH:mm:ss")
            })
            .ToListAsync(cancellationToken);
    }
}
