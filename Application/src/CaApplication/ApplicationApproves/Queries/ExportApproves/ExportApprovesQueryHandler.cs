/*
 * Exports, as a CSV file, the decisions the current user made on requests of the current company,
 * optionally limited to a date range. The query reads acceptance history without tracking, turns
 * each entry into a flat row ordered by decision time, and writes the rows with CsvHelper into a
 * memory stream whose bytes become the returned file.
 */
using System.Globalization;
using System.Text;
using Application.Abstractions;
using CsvHelper;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationApproves.Queries.ExportApproves;

public class ExportApprovesQueryHandler(ICurrentUserService currentUserService, IAppDbContext context)
    : IRequestHandler<ExportApprovesQuery, ExportApprovesFile>
{
    public async Task<ExportApprovesFile> Handle(ExportApprovesQuery request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();

        var query = context.AcceptanceHistories
            .AsNoTracking()
            .Where(h => h.UserId == userId && h.Application.CompanyId == companyId);

        if (request.StartDate.HasValue)
        {
            // The start bound is cut to midnight, so every decision made on the start day is kept.
            var start = request.StartDate.ToDateTime()!.Value.Date;
            query = query.Where(h => h.DateTime >= start);
        }

        if (request.EndDate.HasValue)
        {
            // The end day counts in full. An end at 15:30 on some day becomes midnight of the next
            // day, and the strict less-than then keeps every decision made on the end day itself.
            var end = request.EndDate.ToDateTime()!.Value.Date.AddDays(1);
            query = query.Where(h => h.DateTime < end);
        }

        var rows = await query
            .OrderBy(h => h.DateTime)
            .Select(h => new
            {
                h.ApplicationId,
                Application = h.Application.Application.Name,
                Employee = h.Application.Owner.DisplayName,
                StartDate = h.Application.StartDate,
                EndDate = h.Application.EndDate,
                Decision = h.Status.ToString(),
                DecisionDate = h.DateTime,
                h.Note,
            })
            .ToListAsync(cancellationToken);

        await using var stream = new MemoryStream();
        // leaveOpen keeps the memory stream usable after the writer is disposed. Closing both
        // writers at the end of the block flushes them before ToArray reads the bytes, and
        // UTF8Encoding(true) puts a byte order mark first.
        await using (var writer = new StreamWriter(stream, new UTF8Encoding(true), leaveOpen: true))
        await using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture))
        {
            await csv.WriteRecordsAsync(rows, cancellationToken);
        }

        return new ExportApprovesFile(stream.ToArray(), "text/csv", $"approves_{DateTime.Today:yyyy-MM-dd}.csv");
    }
}
