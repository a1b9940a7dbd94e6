/*
 * Adds two calendar endpoints: one reads the current company's work-time acceptance-application
 * settings, the other edits a single work-time record. The update checks the input, the company
 * the record belongs to and a permission chosen by whose record it is and whether it is closed,
 * then passes the model to the work-time repository. It then rejects applications tied to the
 * recalculated record, creates related applications and may recalculate that day's overtime,
 * committing through the unit of work after each repository step.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Helpers;
using Application.DomainExtensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
    [HttpGet("settings/occasional/work-time")]
    public async Task<IActionResult> WorkTimeOccasionalSettings()
    {
        // Only the first configuration row for the company is read; in the translated query a
        // missing linked application yields a null name rather than an exception.
        var entity = await _context.WorkTimeConfigurations
            .AsNoTracking()
            .Where(x => x.CompanyId == GuidCompanyId)
            .Select(x => new
            {
                x.WorkTimeRemoteAcceptanceApplicationId,
                x.WorkTimeRemoteAcceptanceApplicationSwitch,
                WorkTimeRemoteAcceptanceApplicationName = x.WorkTimeRemoteAcceptanceApplication!.Name,
                x.WorkTimeRemoteOccasionalAcceptanceApplicationId,
                x.WorkTimeRemoteOccasionalAcceptanceApplicationSwitch,
                WorkTimeRemoteOccasionalAcceptanceApplicationName =
                    x.WorkTimeRemoteOccasionalAcceptanceApplication!.Name,
                x.WorkTimeRemotePresenceAcceptanceApplicationId,
                x.WorkTimeRemotePresenceAcceptanceApplicationSwitch,
                WorkTimeRemotePresenceAcceptanceApplicationName =
                    x.WorkTimeRemotePresenceAcceptanceApplication!.Name,
                x.WorkTimeRemotePresenceOccasionalAcceptanceApplicationId,
                x.WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch,
                WorkTimeRemotePresenceOccasionalAcceptanceApplicationName =
                    x.WorkTimeRemotePresenceOccasionalAcceptanceApplication!.Name,
            })
            .FirstOrDefaultAsync();

        // A company with no configuration row gets 204 instead of an object of nulls.
        return entity == null
            ? NoContent()
            : Ok(new
            {
                entity.WorkTimeRemoteAcceptanceApplicationId,
                entity.WorkTimeRemoteAcceptanceApplicationSwitch,
                entity.WorkTimeRemoteAcceptanceApplicationName,
                entity.WorkTimeRemoteOccasionalAcceptanceApplicationId,
                entity.WorkTimeRemoteOccasionalAcceptanceApplicationSwitch,
                entity.WorkTimeRemoteOccasionalAcceptanceApplicationName,
                entity.WorkTimeRemotePresenceAcceptanceApplicationId,
                entity.WorkTimeRemotePresenceAcceptanceApplicationSwitch,
                entity.WorkTimeRemotePresenceAcceptanceApplicationName,
                entity.WorkTimeRemotePresenceOccasionalAcceptanceApplicationId,
                entity.WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch,
                entity.WorkTimeRemotePresenceOccasionalAcceptanceApplicationName
            });
    }

    [HttpPut("update/{id:int}")]
    public async Task<IActionResult> Update(int id, [FromBody] WorkTimeUpdateViewModel model)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState.GetMessage());
        }

        // At least one of entrance or exit must be supplied; a body with neither is rejected
        // before any database access.
        if (!model.Entrance.HasValue && !model.Exit.HasValue)
        {
            return BadRequest();
        }

        // The route id overrides any id sent in the body, so the repository always updates the
        // record checked below.
        model.Id = id;

        var now = DateTime.Now;
        // Only the fields needed for the checks are projected, so no full entity is loaded or
        // tracked here.
        var entity = await _context.WorkTimes
            .Select(c => new
            {
                c.Id,
                c.UserId,
                c.CompanyId,
                c.Day,
                c.EndDate
            })
            .FirstOrDefaultAsync(c => c.Id == id);

        if (entity == null)
        {
            return NotFound();
        }

        // A record from another company is refused with 403.
        if (entity.CompanyId != GuidCompanyId)
        {
            return Forbid();
        }

        // Own open record (EndDate null) needs the create permission, own closed record the edit
        // permission, and anyone else's record the workers-edit permission.
        var canEdit = entity.UserId == UserId
            ? entity.EndDate == null
                ? CanCalendarWorkTimeCreate()
                : CanCalendarWorkTimeEdit()
            : CanCalendarWorkTimeWorkersEdit();
        if (!canEdit)
        {
            return Forbid();
        }

        var wt = await _workTimeRepository.Update(model, UserId, GuidCompanyId);

        // The same timestamp is passed to all three commits, so the whole update shares one time.
        await _unitOfWork.CompleteAsync(now, CacheType.UsersMinimal);

        // Runs only after the update is committed and uses the id the repository returned.
        await _workTimeRepository.RejectApplicationsForRecalculatedWorkTimes(wt.Id, GuidCompanyId);
        await _unitOfWork.CompleteAsync(now, CacheType.UsersMinimal, CacheType.Applications);

        await _workTimeRepository.CreateRelatedApplications(wt);
        await _unitOfWork.CompleteAsync(now, CacheType.UsersMinimal, CacheType.Applications);

        // The null-forgiving operator assumes the cache holds the record's user; overtime is
        // recalculated only when that user may auto-calculate it for the record's company.
        if (_cache.Find(wt.UserId)!.CanCalendarWorkTimeOvertimeAutoCalculate(wt.CompanyId))
        {
            await _overtimeManager.CalculateDay(wt.Day, wt.UserId, wt.CompanyId);
        }

        return NoContent();
    }
}
