/*
 * Exposes read-only product data: the configured ERP settings with a viewing flag, and the
 * integrator type of the caller's company read from the database.
 */
namespace Presentation.Controllers;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Configuration;
using Domain;
using Domain.Enums;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

[Route("api/{controller}")]
public class InfoController: CoreController
{
    private IAppDbContext bus;
    private readonly ErpSystemSettings _erpSystemSettings;
    private readonly string _ragTestingKey;

    public InfoController(IOptions<ErpSystemSettings> erpSystemSettings, IAppDbContext context, IOptions<BackgroundTaskOptions> configuration)
    {
        bus = context;
        _erpSystemSettings = erpSystemSettings.Value;
        _ragTestingKey = configuration.Value.RagTestingAccess;
    }

    [HttpGet]
    public IActionResult GetProductInfo()
    {
        // isAllowedToView is true only when the configured testing access value equals the fixed
        // literal exactly; that configured value is not part of the response.
        return Ok(new
        {
            settings = _erpSystemSettings,
            isAllowedToView = _ragTestingKey == "<RAG_TESTING_ACCESS_KEY>"
        });
    }

    [HttpGet("erp")]
    public async Task<IActionResult> GetErpInfo(CancellationToken cancellationToken)
    {
        // Only IntegratorType is selected, without tracking, and if no company row matches, the
        // default value of that type comes back instead of a 404.
        var type = await bus.Companies.AsNoTracking().Where(x => x.Id == GuidCompanyId).Select(x => x.IntegratorType).FirstOrDefaultAsync(cancellationToken);

        return Ok(new {IntegratorType = type});
    }
}
