/*
 * Hours, as a double, of one predefined application type for one user on a single DateOnly day.
 */
using Domain.Enums;

namespace Application.Core.Repositories.Dto;

public class PredefinedApplicationHoursDayBrief
{
	public PredefinedApplicationType PredefinedApplicationType { get; set; }

	public string UserId { get; set; }

	public DateOnly Date { get; set; }

	public double Hours { get; set; }
}
