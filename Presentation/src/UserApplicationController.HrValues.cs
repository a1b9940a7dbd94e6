/*
 * Serves three HR endpoints for one user application. GetOvertimeBalance matches the application
 * id against the company's overtime-collecting application ids and sends a balance query through
 * the mediator. SendHrValuesAgain finds the owner's HR component values tied to the application.
 * It moves those marked NothingToSend back to NeedToBePostedToErp, both on the cached owner
 * objects and on tracked database rows, then saves and queues the ERP posting job. UpdateHrItems
 * trims the input and normalizes numeric values for settlement-module items before the repository
 * stores the edit.
 */
using System.Globalization;
using Application.Controllers.Resources;
using Application.CaApplication.Overtimes.Queries;
using Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using AutoMapper.QueryableExtensions;
using Domain;
using Domain.Helpers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Presentation.Controllers
{
    /// <summary>
    /// api controller with basic endpoints for working with users userApplications
    /// </summary>
    public partial class UserApplicationController : CoreController
    {
        [HttpGet]
        [Route("{applicationId}/overtime-balance")]
        public async Task<IActionResult> GetOvertimeBalance(int applicationId, string userId, string day)
        {
            var companyOvertimeConfiguration = await _overtimeManager.TryGetOvertimeConfig(GuidCompanyId);

            // Arms are tried top to bottom, so an id set in more than one property resolves to
            // WorkHour first, then HolidayHour, then FullDay. A null configuration matches no
            // property pattern and falls to the discard, giving null.
            GetUserOvertimeBalanceQueryType? queryType = companyOvertimeConfiguration switch
            {
                { HourCollectApplicationId: var id } when applicationId == id =>
                    GetUserOvertimeBalanceQueryType.WorkHour,
                { HolidayHourCollectApplicationId: var id } when applicationId == id =>
                    GetUserOvertimeBalanceQueryType.HolidayHour,
                { DayCollectApplicationId: var id } when applicationId == id =>
                    GetUserOvertimeBalanceQueryType.FullDay,
                _ => null
            };

            if (queryType is null)
            {
                // An application id that is not one of the overtime-collecting ones, or a company
                // with no overtime configuration, yields 204 instead of a balance.
                return NoContent();
            }

            var result = await Mediator.Send(new GetUserOvertimeBalanceQuery(userId, day, queryType.Value));
            return Ok(result);
        }

        [HttpPost, Route("{id}/send-hr-values-again")]
        public async Task<IActionResult> SendHrValuesAgain(int id)
        {
            var companyId = GuidCompanyId;
            if (!_userApplicationRepository.UserApplicationAccess(UserId, companyId, id))
                return Forbid();

            try
            {
                var item = _userApplicationCache.Find(id);

                // The Guid filter runs after ProjectTo, so it tests the DTO's Guid; only values
                // whose projected Guid is null are picked.
                var items = await _context.UserApplicationHrValues
                    .Where(x => x.UserApplicationId == id)
                    .ProjectTo<UserApplicationHrValueDto>(_mapper.ConfigurationProvider)
                    .Where(x => x.Guid == null)
                    .AsNoTracking()
                    .ToArrayAsync();

                var applicationOwner = _cache.FindUser(item.OwnerId);

                var hrValuesFilter = new
                {
                    componentModelIds = items.Select(x => x.HrComponentModelId),
                    componentModelParentIds = items.Select(x => x.HrComponentModelParentId),
                    values = items.Select(x => x.Value).Distinct(),
                    hrValuesStartDate = items.FirstOrDefault()?.StartDate.ToDateTime()?.Date,
                };

                // A component qualifies when its model id equals either an item's model id or an
                // item's parent model id.
                var components = applicationOwner.HrComponentContactUsers
                    .Where(x => hrValuesFilter.componentModelIds.Contains(x.HrComponentModelId)
                                || hrValuesFilter.componentModelParentIds.Contains(x.HrComponentModelId));

                var values = components
                    .SelectMany(x => x.Values)
                    .Where(x => x.ErpStatus == ErpSynchronizationStatus.NeedToBePostedToErp || x.ErpStatus == ErpSynchronizationStatus.NothingToSend)
                    .ToList();

                // This sequence is lazy and is enumerated by the query below while the statuses
                // are still NothingToSend. If it were read after the loop that changes them, it
                // would select nothing.
                var hrValuesToUpdateIds = values
                    .Where(userHrValue => userHrValue.ErpStatus == ErpSynchronizationStatus.NothingToSend)
                    .Select(x => x.Id);

                // These rows are loaded with tracking, unlike the query above, so SaveChangesAsync
                // writes the status change made below.
                var valuesInDb = await _context.HrComponentUserValue
                    .Where(x => hrValuesToUpdateIds.Contains(x.Id))
                    .ToArrayAsync();

                // These are the objects held by the cached owner; values already at
                // NeedToBePostedToErp keep their status.
                foreach (var userHrValue in values.Where(userHrValue =>
                             userHrValue.ErpStatus == ErpSynchronizationStatus.NothingToSend))
                {
                    userHrValue.ErpStatus = ErpSynchronizationStatus.NeedToBePostedToErp;
                }

                foreach (var hrComponentUserValue in valuesInDb)
                {
                    hrComponentUserValue.ErpStatus = ErpSynchronizationStatus.NeedToBePostedToErp;
                }

                await _context.SaveChangesAsync();

                // The job is queued after the save, so it reads the new statuses.
                _jobManager.EnqueuePostToErp(companyId);

                return Ok();
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the caller gets a SepException with a fixed text
                // instead of the original exception. The access check above is outside the try and
                // still returns Forbid.
                _logger.LogWarning(ex.Message);
                throw new SepException("Trying to mark hr values for resending went wrong");
            }
        }

        /// <summary>
        ///     edit hr components
        /// </summary>
        [HttpPost, Route("{id}/hr-item")]
        public async Task<IActionResult> UpdateHrItems(int id, [FromBody] UserApplicationHrItemUpdateModel updateModel)
        {
            var userId = UserId;
            var companyId = GuidCompanyId;

            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

            updateModel.Comments = updateModel.Comments?.Trim();
            updateModel.Value = updateModel.Value?.Trim();

            // The hrItem returned by this check decides below whether the value must be numeric.
            if (!_userApplicationRepository.HrItemAccess(userId, companyId, id, out var hrItem))
            {
                return Forbid();
            }

            // userApplication available for user
            if (!_userApplicationRepository.HrItemEditAccess(userId, companyId, id))
            {
                return Forbid();
            }
            
            if (hrItem.SettlementModule)
            {
                // A comma is accepted as the decimal separator and rewritten as a dot, e.g. "12,5"
                // becomes "12.5" before parsing.
                if (!(updateModel.Value?.Replace(',', '.')).TryGetDouble(out double parsedValue))
                {
                    return BadRequest("Invalid double parse");
                }
                
                // The parsed number is stored in invariant form, so input "12,5" is saved as
                // "12.5".
                updateModel.Value = parsedValue.ToString(CultureInfo.InvariantCulture);
            }

            await _userApplicationRepository.UpdateHrItemAsync(id, userId, updateModel);
            return Ok();
        }
    }
}
