/*
 * Serves the caller's company log entries to a DevExtreme grid. Cached logs are flattened to a row
 * shape in memory, and then the DevExtreme loader filters, sorts and pages them.
 */
namespace Presentation.Controllers;

using System.Linq;
using Application.Core;
using Application.Core.Authorization;
using Application.DevExtreme;
using DevExtreme.AspNet.Data;
using Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[Authorize(Policy = AuthRoles.CanAdministration)]
[Route("api/[controller]")]
[ApiController]
public class LogController : CoreController
{
    private readonly IRepositoryWrapper _repository;

    public LogController(IRepositoryWrapper repository)
    {
        _repository = repository;
    }

    [HttpGet]
    public IActionResult GetLogs(DataSourceLoadOptions loadOptions)
    {
        // ToList materializes the projection, so the loader works on an in-memory list and every
        // request goes through all cached logs of the company.
        var list = _repository.Log.GetLogsFromCache(GuidCompanyId).Select(l =>
            new
            {
                l.Id,
                UserFullname = l.ApplicationUser.DisplayName,
                DateTime = l.DateTime,
                OperationType = l.OperationType,
                l.Source,
                l.StackTrace,
                Status = l.Status,
                l.AdditionalInformation,
            }).ToList();

        // The total count is always returned, and paging keys on Id.
        loadOptions.RequireTotalCount = true;
        loadOptions.PrimaryKey = new[] {nameof(Log.Id)};
        loadOptions.PaginateViaPrimaryKey = true;
        var load = DataSourceLoader.Load(list, loadOptions);

        return Ok(load);
    }
}
