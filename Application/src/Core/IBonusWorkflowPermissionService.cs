using Domain.BonusWorkflow;

namespace Application.Core;

/// <summary>
/// Wyznacza, który poziom bonus-workflow może wykonać zalogowany użytkownik.
/// Jedno źródło prawdy dla UI, therapist summary i server-side enforcementu.
/// </summary>
public interface IBonusWorkflowPermissionService
{
    /// <summary>
    /// A null result means the current user may not act on any level of this workflow.
    /// </summary>
    BonusWorkflowLevel? ResolvePermittedWorkflowLevel(BonusWorkflowData workflow);
}
