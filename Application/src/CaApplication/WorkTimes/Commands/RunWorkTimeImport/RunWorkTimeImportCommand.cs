/*
 * Asks to run the work-time import for one company.
 */
using MediatR;

namespace Application.CaApplication.WorkTimes.Commands.RunWorkTimeImport;

public record RunWorkTimeImportCommand(Guid CompanyId) : IRequest;
