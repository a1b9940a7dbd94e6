using Application.Core.Authorization;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize(Policy = AuthRoles.CanSalary)]
public partial class SalaryController : CoreController
{
}
