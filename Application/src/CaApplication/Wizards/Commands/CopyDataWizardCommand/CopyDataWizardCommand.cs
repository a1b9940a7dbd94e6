/*
 * MediatR request without a response that names a source Guid, the target company ids, an
 * HR-element flag and copy settings, which default to empty.
 */
using MediatR;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardCommand : IRequest
{
    public required Guid Source { get; init; }

    public required List<Guid> CompanyIds { get; init; }
    
    public required bool CreateCustomHrElements  { get; init; }
    
    public List<CopyDataWizardItem> Settings { get; init; } = new();
}
