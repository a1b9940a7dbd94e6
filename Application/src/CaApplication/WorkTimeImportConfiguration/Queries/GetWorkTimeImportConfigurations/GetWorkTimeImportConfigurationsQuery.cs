/*
 * MediatR request with no parameters, answered by its handler with a collection of work-time
 * import configuration short briefs.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.WorkTimeImportConfiguration.Queries.GetWorkTimeImportConfigurations;

public record GetWorkTimeImportConfigurationsQuery : IRequest<ICollection<WorkTimeImportConfigurationShortBrief>>
{
}
