/*
 * Finds the next acceptance step from the given options, for either applications or delegations as
 * chosen by AcceptanceSource.
 */
using System.Threading.Tasks;
using Application.Core.Models;
using Domain.Abstractions;

namespace Application.Core.Repositories;

public enum AcceptanceSource
{
    Applications,
    Delegations
}

public interface IAcceptanceService
{
    Task<NextAcceptanceStepResult> GetNextAcceptanceStep(NextAcceptancePersonOptions options, AcceptanceSource source);
}
