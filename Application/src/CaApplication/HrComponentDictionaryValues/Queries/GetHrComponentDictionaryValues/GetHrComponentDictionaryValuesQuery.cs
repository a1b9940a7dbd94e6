/*
 * MediatR request that asks for the dictionary values of one HR component, answered with a
 * collection of brief records.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MediatR;

namespace Application.CaApplication.HrComponentDictionaryValues.Queries.GetHrComponentDictionaryValues;

public record GetHrComponentDictionaryValuesQuery(int HrComponentId) : IRequest<ICollection<HrComponentDictionaryValueBrief>>
{
}
