/*
 * Holds status, operation type, stack trace and background job id for one synchronization, plus an
 * IsRequired flag.
 */
using Domain;

namespace Application.Core.Solid.WizardEntities;

public class WizardSynchronizationDto
{
    public LogStatus Status { get; set; }
    public OperationType OperationType { get; set; }
    public string StackTrace { get; set; }
    public string BackgroundJobId { get; set; }
    public bool IsRequired { get; set; }
}
