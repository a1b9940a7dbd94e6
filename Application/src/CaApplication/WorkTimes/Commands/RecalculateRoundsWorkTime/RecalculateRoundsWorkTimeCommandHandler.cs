/*
 * Rounds the hours of a company's Excel and Manual work times and logs each record's start and end
 * from before rounding. It then rejects applications bound to the rounded records and creates
 * follow-up applications. Each phase is saved through the unit of work before the next, and all
 * use one shared timestamp. The first save names only the work time cache; later saves name the
 * application cache too.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.WorkTimes;
using MediatR;

namespace Application.CaApplication.WorkTimes.Commands.RecalculateRoundsWorkTime;

public class RecalculateRoundsWorkTimeCommandHandler : IRequestHandler<RecalculateRoundsWorkTimeCommand>
{
    private IWorkTimeRepository _workTimeRepository;
    private IUnitOfWork _unitOfWork;

    public RecalculateRoundsWorkTimeCommandHandler(IWorkTimeRepository workTimeRepository, IUnitOfWork unitOfWork)
    {
        _workTimeRepository = workTimeRepository;
        _unitOfWork = unitOfWork;
    }

    public async Task Handle(RecalculateRoundsWorkTimeCommand request, CancellationToken cancellationToken)
    {
        // Only an empty input list returns early; if the filter below leaves nothing, the saves
        // and the rejection step still run with an empty id list.
        if (request.WorkTimes.Count == 0)
        {
            return;
        }

        var intNow = DateTime.Now;
        // Records from another company or with any other origin are neither rounded nor logged,
        // and their ids never reach the rejection step.
        var selectedWorkTimes = request.WorkTimes.Where(x => x.CompanyId == request.CompanyId)
            .Where(c => c.Origin == WorkTimeOrigin.Excel || c.Origin == WorkTimeOrigin.Manual);
        var recalculatedWorkTimes = new List<int>();
        foreach (var workTime in selectedWorkTimes)
        {
            recalculatedWorkTimes.Add(workTime.Id);
            // saving workTimes original dates for log
            var before = workTime.StartDate;
            var afterOld = workTime.EndDate;
            await _workTimeRepository.RoundHours(workTime);
            workTime.CreateLog(request.UserId, before, afterOld);
        }

        await _unitOfWork.CompleteAsync(intNow, CacheType.WorkTime);

        // sets the rejected applications with rejection reason if applications are interrupted by timing recalculations
        await _workTimeRepository.RejectApplicationsForRecalculatedWorkTimes(recalculatedWorkTimes, request.CompanyId,
            "Wniosek anulowany w związku z przeliczeniem RCP po zmianie harmonogramu");

        await _unitOfWork.CompleteAsync(intNow, CacheType.WorkTime, CacheType.Application);

        // creates an overtimes and underTime applications for days if exists
        await _workTimeRepository.CreateRelatedApplications(intNow);
        await _unitOfWork.CompleteAsync(intNow, CacheType.WorkTime, CacheType.Application);
    }
}
