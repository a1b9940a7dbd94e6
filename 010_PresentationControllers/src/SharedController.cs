using System.Collections.Generic;
using System.Threading.Tasks;
using Application.CaApplication.Shared.Commands.CreateEntryInRegister;
using Application.CaApplication.Shared.Queries.CompaniesConfigurationPcodexAndSoftering;
using Application.CaApplication.Shared.Queries.EmployeeAndSupervisor;
using Application.CaApplication.Shared.Queries.EmployeesByCompanyId;
using Application.CaApplication.Shared.Queries.FindInRegister;
using Application.CaApplication.Shared.Queries.GetRangeAcceptanceActionDialogData;
using Application.CaApplication.Shared.Queries.Manager;
using Application.CaApplication.Shared.Queries.PasswordPattern;
using Application.CaApplication.Shared.Queries.ValidateUserPassword;
using Domain.Common.FileSystem;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    [ApiController]
    public class SharedController : CoreController
    { 
        [HttpGet("range-acceptance-data")]
        public async Task<ICollection<ActionBrief>> GetRangeAcceptanceData(
            [FromQuery] GetRangeAcceptanceActionDialogDataQuery query)
        {
            return await Mediator.Send(query);
        }
        
        [HttpPost("range-acceptance-data")]
        public async Task<ICollection<ActionBrief>> PostRangeAcceptanceData(
            [FromBody] GetRangeAcceptanceActionDialogDataQuery query)
        {
            return await Mediator.Send(query);
        }
    }
}
