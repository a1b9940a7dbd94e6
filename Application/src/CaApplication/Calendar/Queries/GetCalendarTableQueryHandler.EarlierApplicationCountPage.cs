/*
 * Returns one page of user-application rows with their application counts for the calendar table.
 * The unit of work's repository fetches the page, the mapper turns the rows into DTOs, and the
 * result carries the total count and whether this page is the last.
 */
using Application.Core.Event;
using Application.Core.Models.Dto;
using Application.Core.Models.ViewModels.Calendar.Table;
using Application.Core.Repositories.Calendar;
using Application.Core.Wrappers.TableQueryTemplate;
using MediatR;

namespace Application.CaApplication.Calendar.Queries;

public partial class GetCalendarTableQueryHandler : IRequestHandler<GetCalendarTableQuery, TableQueryResult>
{
    public async Task<TableQueryResult> Handle(GetCalendarTableQuery request, CancellationToken ct)
    {
        // Logged before the query, so it is written even when the repository call throws.
        KalendarzEventSource.Log.LogInformation($"Próba pobrania listy Stanowisk.");
        // TableQuery goes to the repository unchanged, so paging and filtering are decided there;
        // for example, Start 20, 10 rows returned and TotalCount 30 give IsLast true.
        var stanowiska = await _unitOfWork.UsersApplications.GetTableWithApplicationCount(request.TableQuery);
        // IsLast is true when Start plus the number of rows that came back reaches TotalCount.
        return new TableQueryResult()
        {
            Data = _mapper.Map<IEnumerable<UserApplicationTableDto>>(stanowiska.Data),
            TotalCount = stanowiska.TotalCount,
            IsLast = request.TableQuery.Start + stanowiska.Data.Count() >= stanowiska.TotalCount
        };
    }
}
