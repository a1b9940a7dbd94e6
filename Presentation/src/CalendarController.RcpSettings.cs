/*
 * Returns the current company's time-recording settings and its arrival and departure rounding
 * options as one JSON object, built from two queries scoped to GuidCompanyId.
 */
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Presentation.Common;

namespace Presentation.Controllers;

[Authorize]
public partial class CalendarController : CoreController
{
	/// <summary>
	/// Reads the company's settings and rounding rows in two separate queries, then merges them
	/// into one anonymous response.
	/// </summary>
	[HttpGet]
	public async Task<IActionResult> GetRcpSettings()
	{
		// Projects only the setting columns, so the full company entity is not loaded.
		var company = await _context.Companies
			.Where(c => c.Id == GuidCompanyId)
			.Select(c => new
			{
				c.DefaultWorkTimeType,
				c.ForceDefaultWorkTimeType,
				c.WorkTimeToleranceEntranceElementId,
				c.WorkTimeToleranceExitElementId,
				c.WorkTimeTolerancePresenceTypeEnabled,
				c.RcpExitCalculationType,
				c.PresenceSmartEntranceMode,
				c.AutoBusinessEntranceExitOff,
				c.AutoBusinessEntranceExitBasedOnDuration
			})
			.FirstOrDefaultAsync();

		// Sorting by SortOrder here means each rounding list in the response keeps that order
		// after it is split by direction.
		var roundings = await _context.CompanyRcpSettings
			.AsNoTracking()
			.Where(c => c.CompanyId == GuidCompanyId)
			.OrderBy(c => c.SortOrder)
			.ToListAsync();

		// Rows whose Direction is neither Entrance nor Exit appear in neither list.
		return Ok(new
		{
			company.DefaultWorkTimeType,
			company.ForceDefaultWorkTimeType,
			company.WorkTimeToleranceEntranceElementId,
			company.WorkTimeToleranceExitElementId,
			company.WorkTimeTolerancePresenceTypeEnabled,
			company.RcpExitCalculationType,
			company.PresenceSmartEntranceMode,
			company.AutoBusinessEntranceExitOff,
			company.AutoBusinessEntranceExitBasedOnDuration,
			RoundingsArrival = roundings
				.Where(s => s.Direction == ScheduleRoundingType.Entrance)
				.Select(s => new RoundingOptionModel(s.Id, s.RoundingType, s.RoundingStep))
				.ToList(),
			RoundingsDeparture = roundings
				.Where(s => s.Direction == ScheduleRoundingType.Exit)
				.Select(s => new RoundingOptionModel(s.Id, s.RoundingType, s.RoundingStep))
				.ToList()
		});
	}
}
