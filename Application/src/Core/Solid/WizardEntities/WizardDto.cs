/*
 * Summarizes a wizard: id, name, current step (first step by default), Unix timestamps for
 * creation and last update, and an optional company id.
 */
using Domain.Common;
using Domain.Enums;

namespace Application.Core.Solid.WizardEntities;

public class WizardDto
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public WizardStep Step { get; set; } = WizardStep.Step1InitialData;

    public UnixTimestamp CreatedDate { get; set; }

    public UnixTimestamp LastUpdateDate { get; set; }

    public string? CompanyId { get; set; }
}
