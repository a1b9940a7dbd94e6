/*
 * Serves the dinner list for a grid. Dinners are read from a cache and narrowed to the caller's
 * company and to the users the caller may see. They are then paged, sorted and filtered by
 * DevExtreme's DataSourceLoader, and each row is reshaped with timestamps for its dates. A second
 * endpoint passes an import request for the company to the dinner repository.
 */
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Solid.Cache;
using DevExtreme.AspNet.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Domain.Common;
using Application.Controllers.Resources;
using Application.DevExtreme;
using Domain.Dinners;
using Application.Core.Repositories.Dinner;
using Application.Core.Helpers;
using Domain.Helpers;

namespace Presentation.Controllers
{

    [Authorize]
    [Route("api/[controller]")]
    public class DinnerController : CoreController
    {
        private readonly ICache _cache;
        private readonly IRepositoryWrapper _repository;
        private readonly ICacheService<Domain.Dinners.Dinner, DinnerCacheModel> _dinnerCache;
        private readonly IDinnerRepository _dinnerRepository;

        public DinnerController(
            ICache cache,
            IRepositoryWrapper repository,
            ICacheService<Domain.Dinners.Dinner, DinnerCacheModel> dinnerCache,
            IDinnerRepository dinnerRepository)
        {
            _cache = cache;
            _repository = repository;
            _dinnerCache = dinnerCache;
            _dinnerRepository = dinnerRepository;
        }

        [Authorize(Policy = AuthRoles.CanSettlementsDinnerImport)]
        [HttpPost("import/{type}")]
        public async Task<IActionResult> Import(DinnerImportType type, [FromBody] Application.Controllers.Resources.DinnerImportResource dinnerResource)
        {
            // A null result from Import becomes a 400 with a fixed message; any other result is
            // returned as it is.
            var imported = await _dinnerRepository.Import(type, GuidCompanyId, dinnerResource);
            if (imported == null)
                return BadRequest("Błąd importu. Sprawdź konfiguracje połączenia.");

            return Ok(imported);
        }

        [Authorize(Policy = AuthRoles.CanSettlementsDinner)]
        [HttpGet]
        public IActionResult GetDinners(DataSourceLoadOptions loadOptions)
        {
            // Admin viewers see the dinners of every structure user in the company; everyone else
            // sees only the users in their own structure, built from the cached current user.
            var canViewAdmin = CanSettlementsDinnerAdminView();
            var companyId = GuidCompanyId;
            var currentUser = _cache.FindUser(UserId);
            var userStructure = _repository.User.BuildUserStructure(companyId, currentUser);

            var ids = canViewAdmin
                ? _cache.GetStructureUsers(companyId).Select(c => c.Id).ToList()
                : userStructure.GetUserIds();
            // The caller is always added, so their own dinners appear even when the list leaves
            // them out; a duplicate id only repeats a Contains match.
            ids.Add(UserId);

            // The company check stays alongside the id filter, so a listed user id never brings in
            // dinners from another company.
            var dinners = _dinnerCache
                .Where(dinner => dinner.CompanyId == companyId && ids.Contains(dinner.UserId))
                .ToList();

            // Paging by the Id key needs the primary key set, and the total count is always
            // computed; newest CreatedDate first is applied only when the client sends no sort.
            loadOptions.RequireTotalCount = true;
            loadOptions.PrimaryKey = new[] { "Id" };
            loadOptions.PaginateViaPrimaryKey = true;
            loadOptions.Sort ??= new[]
            {
                new DevExtreme.AspNet.Data.SortingInfo { Desc = true, Selector = "CreatedDate" }
            };


            var result = DataSourceLoader.Load(dinners, loadOptions);

            var mapped = new List<object>();
            foreach (var item in result.data)
            {
                // A row with no Id value is passed through as it is instead of being reshaped.
                var id = item.GetPropValue("Id");
                if (id is null)
                {
                    mapped.Add(item);
                    continue;
                }
                var createdDate = item.GetPropValue("CreatedDate");
                var dateTime = item.GetPropValue("DateTime");
                var subsidy = item.GetPropValue("Subsidy");
                var supplement = item.GetPropValue("Supplement");
                var user = item.GetPropValue("User");
                var department = item.GetPropValue("Department");
                var userId = item.GetPropValue("UserId");
                var title = item.GetPropValue("Title");
                // Status is unboxed to DinnerStatus and both dates are cast to DateTime, so these
                // fields must be non-null. The output uses camelCase names, with both dates run
                // through ToUnixTimestamp.
                var status = (DinnerStatus)item.GetPropValue("Status");
                mapped.Add(new
                {
                    id,
                    createdDate = ((DateTime)createdDate).ToUnixTimestamp(),
                    dateTime = ((DateTime)dateTime).ToUnixTimestamp(),
                    user,
                    userId,
                    title,
                    subsidy,
                    supplement,
                    status,
                    department,
                });
            }
            // Only the data is replaced; the loader's total count and summary stay as computed.
            result.data = mapped;

            return Ok(result);
        }
    }
}
