/*
 * Parameterless MediatR request whose response is a sequence of HrComponentDictionaryBrief items.
 */
using System.Collections.Generic;
using MediatR;

namespace Application.CaApplication.HrComponent.Queries.GetHrComponentDictionaries
{
    public record GetHrComponentDictionariesQuery : IRequest<IEnumerable<HrComponentDictionaryBrief>>;
}
