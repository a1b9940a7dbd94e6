/*
 * Parameterless MediatR request whose handler answers with a collection of
 * WorkTimeScheduleTpiBrief items.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeScheduleTPI
{
    public record GetWorkTimeScheduleTpiQuery : IRequest<ICollection<WorkTimeScheduleTpiBrief>>;
}
