/*
 * Returns the dictionary values of one HR component by passing the route id to the mediator as a
 * query, and the controller keeps no state of its own.
 */
namespace Presentation.Controllers;

using System.Collections.Generic;
using System.Threading.Tasks;
using Application.CaApplication.HrComponentDictionaryValues.Queries.GetHrComponentDictionaryValues;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[Authorize]
[Route("api/[controller]")]
public class HrComponentDictionaryValueController : CoreController
{
    [HttpGet("{hrComponentId}")]
    public async Task<ICollection<HrComponentDictionaryValueBrief>> GetByHrComponentId(int hrComponentId)
    {
       return await Mediator.Send(new GetHrComponentDictionaryValuesQuery(hrComponentId));
    }

}
