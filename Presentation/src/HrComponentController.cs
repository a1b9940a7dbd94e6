/*
 * Serves the HR component administration API: components and virtual components, their groups,
 * dictionaries and dictionary values, inclusion in the contact module, notification settings,
 * export settings and ERP orders. Most reads and writes are limited to the caller's company, taken
 * from the claims either as a Guid or as a string. Changes follow one sequence: change through the
 * repository or the DbContext, commit through the unit of work or SaveChangesAsync, log, then
 * refresh the in-memory data and send hub reload messages to clients. Refreshes run only after the
 * commit, so they see the saved state. Some endpoints hand all their work to Mediator commands and
 * queries.
 */
using Application.Abstractions;
using Application.CaApplication.HrComponent.Commands.CreateHrComponentNotification;
using Application.CaApplication.HrComponent.Queries.GetHrComponentDictionaries;
using Application.CaApplication.HrComponent.Queries.HrComponentNotification;
using Application.CaApplication.HrComponentModelExportConfigurations.Commands;
using Application.CaApplication.HrComponentModelExportConfigurations.Queries;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Repositories.Hr;
using Application.Core.Repositories.Job;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Signalr;
using Domain;
using Domain.ApplicationModel;
using Domain.ToRemove;
using Domain.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using AutoMapper;
using Application.CaApplication.HrComponent.Commands;
using Domain.Helpers;

namespace Presentation.Controllers
{
    /// <summary>
    /// The class-level Authorize means every action needs a signed-in user; action-level policies
    /// add role checks on top of that.
    /// </summary>
    [Authorize]
    [Route("api/[controller]")]
    public class HrComponentController : CoreController
    {
        private readonly IAppDbContext _context;
        private readonly IHrComponentRepository _hr;
        /// <summary>
        /// Holds per-company structure and contact-module data and per-user data; mutating actions
        /// refill it, and GetElementValue reads user values from it.
        /// </summary>
        private readonly ICache _tempContainer;
        private readonly ICompanyRepository _companyRepository;
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger<HrComponentController> _logger;
        /// <summary>
        /// Sends reload messages to connected clients after data changes, always per company.
        /// </summary>
        private readonly IAppHubService _hub;
        /// <summary>
        /// Its HrComponentCache is reloaded or trimmed one component id at a time after creates,
        /// updates and deletes.
        /// </summary>
        private readonly ICacheManager _cacheManager;
        private readonly IErpService _erpService;
        /// <summary>
        /// Order-query settings passed unchanged to the ERP service in GetOrders.
        /// </summary>
        private readonly TimesheetOrderOptions _timesheetOrderOptions;
        private readonly LorvomexApiSettings _options;
        /// <summary>
        /// Queues the background refresh of a company's HR component cache; UpdateHrComponent and
        /// CreateVirtualHrComponent use it.
        /// </summary>
        private readonly IJobManager _jobManager;

        public HrComponentController(IAppDbContext context, IHrComponentRepository hr, ICache tempContainer,
            ICompanyRepository companyRepository,
            IMapper mapper,
            IUnitOfWork unitOfWork, ILogger<HrComponentController> logger, IAppHubService hub,
            ICacheManager cacheManager, IErpService erpService, IOptionsSnapshot<LorvomexApiSettings> options,
            IOptionsSnapshot<TimesheetOrderOptions> timesheetOrderOptions, IJobManager jobManager)
        {
            _context = context;
            _hr = hr;
            _tempContainer = tempContainer;
            _companyRepository = companyRepository;
            _mapper = mapper;
            _unitOfWork = unitOfWork;
            _logger = logger;
            _hub = hub;
            _cacheManager = cacheManager;
            _erpService = erpService;
            _jobManager = jobManager;
            // IOptionsSnapshot is resolved per request, so reading Value once here keeps one
            // settings snapshot for the whole request.
            _timesheetOrderOptions = timesheetOrderOptions.Value;
            _options = options.Value;
        }

        // GET /api/HrComponent/order-list                        
        [HttpGet("order-list")]
        public async Task<IActionResult> GetOrders()
        {
            // Reads the caller's company row only to get its ERP API path, which is passed as the
            // url argument below.
            var url = (await _context.Companies.FirstOrDefaultAsync(x => x.Id == GuidCompanyId)).ErpApiPath;
            // The order window comes from the start and end dates in the injected API settings,
            // not from the request.
            var orders = await _erpService.GetOrders(url, _timesheetOrderOptions, _options.OrderStartDate, _options.OrderEndDate);
            // Orders are sorted by order number before they are returned.
            return Ok(orders.OrderBy(c => c.OrderNumber));
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("dictionary-all/{parentId}")]
        public async Task<IActionResult> GetDictionaryValuesAll(int parentId)
        {
            // Include loads the values in the same query; the filter accepts a dictionary only
            // when its model has the given id and belongs to the caller's company.
            var hrComponentDictionary = await _context.HrComponentDictionaries
                .Include(c => c.Values)
                .FirstOrDefaultAsync(c => c.HrComponentModel != null && c.HrComponentModel.Id == parentId &&
                                          c.HrComponentModel.CompanyId == GuidCompanyId);

            // No match returns 200 with an empty body instead of 404.
            if (hrComponentDictionary == null) return Ok();

            // All values are mapped, hidden ones included; GetDictionaryValues returns only those
            // with Hide false.
            var resources = _mapper.Map<List<HrComponentDictionaryValueResource>>(hrComponentDictionary.Values.ToList());

            return Ok(resources);
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("dictionary/{parentId}")]
        public async Task<IActionResult> CreateDictionary(int parentId, [FromBody] HrComponentDictionaryValueResource model)
        {
            if (!ModelState.IsValid) return BadRequest(ModelState.GetMessage());

            // Loads the component together with its dictionary, limited to the caller's company,
            // so the Values collection below can be extended.
            var component = await _context.HrComponents
                .Include(c => c.HrComponentDictionary)
                .FirstOrDefaultAsync(c => c.Id == parentId && c.CompanyId == GuidCompanyId);

            if (component == null) return NotFound();

            var createdDictionary = new HrComponentDictionaryValue
            {
                Value = model.Value,
                Hide = model.Hide,
                Description = model.Description
            };

            // A component with no dictionary gets a new one named after itself. For example, a
            // component named "Shirt size" with no dictionary gets a dictionary "Shirt size", and
            // both rows are inserted by the same SaveChangesAsync.
            if (!component.HrComponentDictionaryId.HasValue)
            {
                component.HrComponentDictionary = new HrComponentDictionary
                {
                    Name = component.Name
                };
            }

            // Adding to the tracked collection lets EF insert the value and set its foreign key to
            // the dictionary on save.
            component.HrComponentDictionary.Values.Add(createdDictionary);

            await _context.SaveChangesAsync();

            // The Id is read after saving, once EF has filled in the store-generated key.
            return Ok(createdDictionary.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("dictionary")]
        public async Task<IActionResult> GetDictionaries()
        {
            // A read-only query with no tracking. The company filter goes through the model
            // navigation, so a dictionary whose model has a different company is left out.
            var items = await _context.HrComponentDictionaries.AsNoTracking()
                .Where(c => c.HrComponentModel.CompanyId == GuidCompanyId)
                .Select(c => new HrComponentDictionaryResource()
                {
                    Id = c.Id,
                    Name = c.Name
                })
                .OrderBy(c => c.Name)
                .ToListAsync();
            return Ok(items);
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPut("dictionary")]
        public async Task<IActionResult> UpdateDictionary([FromBody] HrComponentDictionaryValueResource model)
        {
            if (!ModelState.IsValid) return BadRequest(ModelState.GetMessage());

            // The company id is copied to a local so the query captures a plain value instead of
            // reading the controller property inside the expression.
            var companyId = GuidCompanyId;
            // The subquery allows a value only if its dictionary's model belongs to the caller's
            // company; a value from another company gets the same 404 as a missing id.
            var hrComponentDictionaryValue = await _context.HrComponentDictionaryValue
                .FirstOrDefaultAsync(c => c.Id == model.Id &&
                                          _context.HrComponentDictionaries.Any(d =>
                                              d.Id == c.HrComponentDictionaryId &&
                                              d.HrComponentModel.CompanyId == companyId));
            if (hrComponentDictionaryValue == null) return NotFound();

            // Hide, Value and Description are all overwritten from the request; ErpId and the
            // owning dictionary stay unchanged.
            hrComponentDictionaryValue.Hide = model.Hide;
            hrComponentDictionaryValue.Value = model.Value;
            hrComponentDictionaryValue.Description = model.Description;

            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize]
        [HttpGet("dictionary/name/{id}")]
        public async Task<IActionResult> GetDictionaryName(int id)
        {
            // Projects only Id and Name into an anonymous object; a dictionary from another
            // company gets 404, the same as a missing one.
            var item = await _context.HrComponentDictionaries.Where(x => x.Id == id && x.HrComponentModel.CompanyId == GuidCompanyId).Select(c => new
            { c.Id, c.Name })
                .FirstOrDefaultAsync();
            if (item == null) return NotFound();

            return Ok(item);
        }

        [Authorize]
        [HttpGet("dictionary/{id}")]
        public async Task<IActionResult> GetDictionaryValues(int id)
        {
            var companyId = GuidCompanyId;
            // Returns only visible values (Hide false) of a dictionary in the caller's company,
            // ordered by Value, and includes ErpId, which dictionary-all does not select here.
            var values = await _context.HrComponentDictionaryValue
                .Where(c => c.HrComponentDictionaryId == id && !c.Hide &&
                            _context.HrComponentDictionaries.Any(d =>
                                d.Id == c.HrComponentDictionaryId &&
                                d.HrComponentModel.CompanyId == companyId))
                .OrderBy(c => c.Value)
                .Select(c => new HrComponentDictionaryValueResource()
                {
                    Id = c.Id,
                    Value = c.Value,
                    ErpId = c.ErpId,
                    Description = c.Description
                })
                .ToListAsync();
            return Ok(values);
        }

        //DELETE /api/HrComponent/group
        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpDelete("group/{id}")]
        public async Task<IActionResult> DeleteHrComponentGroup(int id)
        {
            // The company id arrives as a string; new Guid below parses it, and a string that is
            // not a Guid throws instead of returning a result.
            var companyId = GetCompanyIdFromClaims();

            var hrComponent = await _hr.FindHrGroupById(id);
            if (hrComponent == null) return NotFound();

            // Ownership is checked after the lookup, so unknown ids get 404 and another company's
            // groups get 403.
            if (hrComponent.CompanyId != new Guid(companyId)) return Forbid();

            _hr.RemoveHrGroup(hrComponent);

            await _unitOfWork.CompleteAsync();

            _logger.LogInformation($"Hr component group {id} removed.");

            // The structure and contact-module data is rebuilt from the repository and stored in
            // the container before clients are told to reload.
            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(companyId);
            _tempContainer.FillStructureAndContactModule(companyId, infoStructureAndContacModule);
            await _hub.ReloadContactModuleConfig(companyId);
            await _hub.ReloadHrComponents(companyId);

            return NoContent();
        }

        [Authorize]
        [HttpGet("group")]
        public async Task<IActionResult> GetHrComponentGroups()
        {
            // Groups are read from the repository for the caller's company without further
            // filtering.
            var groups = await _hr.GetHrGroups(GuidCompanyId);
            return Ok(groups);
        }

        /// GET /api/HrComponent
        [Authorize]
        [HttpGet]
        public async Task<ICollection<HrComponentModelResource>> GetAllHrComponents()
        {
            // Differs from the include-attributes route only in the false flag passed to the
            // repository.
            return await _hr.GetAllComponents(GuidCompanyId, false);
        }

        [Authorize]
        [HttpGet("include-attributes")]
        public async Task<ICollection<HrComponentModelResource>> GetAllHrComponentsWithAttributes()
        {
            return await _hr.GetAllComponents(GuidCompanyId, true);
        }

        [Authorize]
        [HttpGet("only-dictionaries")]
        public async Task<IEnumerable<HrComponentDictionaryBrief>> GetHrComponentDictionaries()
        {
            return await Mediator.Send(new GetHrComponentDictionariesQuery());
        }

        //GET /api/HrComponent
        [Authorize]
        [HttpGet("{id}")]
        public async Task<IActionResult> GetHrComponentById(int id)
        {
            var item = await _hr.GetComponentById(id);
            if (item == null) return NotFound();
            return Ok(item);
        }


        [Authorize]
        [HttpGet("grouped-elements")]
        public async Task<IActionResult> GetGroupedElements()
        {
            var item = await _hr.GetGroupedElements(GuidCompanyId);
            return Ok(item);
        }

        [Authorize]
        [HttpPost("contact-module/need-to-be-added-range")]
        public async Task<IActionResult> ElementNeedToBeAddedRange([FromBody] List<int> elementIds)
        {
            // Stops at the first element not yet in the contact module and returns true. For [4,
            // 7], with 4 added and 7 not, both are checked and the result is true. An empty list
            // returns false.
            foreach (var elementId in elementIds)
            {
                if (!await _hr.IsElementAddedToContactModule(elementId))
                    return Ok(true);
            }

            return Ok(false);
        }

        [Authorize]
        [HttpGet("contact-module/need-to-be-added")]
        public async Task<IActionResult> ElementNeedToBeAdded([FromQuery(Name = "elementId")] int elementId)
        {
            // The repository answers "is added", so the result is negated: true means the element
            // still needs adding.
            var item = await _hr.IsElementAddedToContactModule(elementId);
            return Ok(!item);
        }

        [Authorize]
        [HttpPut("grouped-values")]
        public async Task<IActionResult> GetElementValue([FromBody] GetValuesGroupedElementResource resource)
        {
            if (!ModelState.IsValid) return BadRequest(ModelState.GetMessage());

            var result = new List<ComponentValue<int>>();

            // Starts from every attribute id of the parent. A non-empty filter keeps only ids that
            // are also in the filter: attributes [1, 2, 3] with filter [2, 5] give [2]. An empty
            // filter keeps all of them.
            var attributeIds = await _hr.GetAttributeIds(resource.ParentId);
            if (resource.FilterByAttributeIds.Count > 0)
            {
                attributeIds = attributeIds.Where(c => resource.FilterByAttributeIds.Contains(c)).ToList();
            }

            // The caller's user id and company are read once before the loop and reused for every
            // access check.
            var userId = UserId;
            var companyId = GuidCompanyId;

            foreach (var attributeId in attributeIds)
            {
                // Each attribute is checked for the caller against the target user in
                // resource.UserId. Attributes that fail the check are skipped silently instead of
                // failing the request.
                if (_hr.HasAccessToElementValues(userId, resource.UserId, attributeId, resource.ParentId, companyId))
                {
                    // Values come from the target user's in-memory data in the container, not from
                    // the database. The results of all allowed attributes are joined into one flat
                    // list.
                    var values = _tempContainer.FindUser(resource.UserId).GetElementValues(attributeId, resource.ParentId,
                        _cacheManager);

                    result.AddRange(values);
                }
            }

            return Ok(result);
        }

        [Authorize]
        [HttpGet("attributes")]
        public async Task<IActionResult> GetAttributes([FromQuery(Name = "parentId")] int parentId)
        {
            var item = await _hr.GetAttributes(parentId);
            return Ok(item);
        }

        //DELETE /api/HrComponent          
        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteHrComponent(int id)
        {
            var companyId = GetCompanyIdFromClaims();

            // The lookup passes true here, unlike the update and include paths, and then the
            // component's contact-user entries are read.
            var hrComponent = await _hr.FindById(id, true);

            if (hrComponent == null) return NotFound();

            if (hrComponent.CompanyId != new Guid(companyId)) return Forbid();

            // A component that any contact-user entry still refers to cannot be deleted and gets
            // 400.
            if (hrComponent.HrComponentContactUsers.ToList().Count > 0) return BadRequest("Can't delete element which was used");

            _hr.Remove(hrComponent);

            await _unitOfWork.CompleteAsync();

            _logger.LogInformation($"Hr component {id} removed.");

            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(companyId);
            _tempContainer.FillStructureAndContactModule(companyId, infoStructureAndContacModule);
            await _hub.ReloadContactModuleConfig(companyId);
            await _hub.ReloadHrComponents(companyId);
            // The deleted id is removed from the component cache last, after the hub messages.
            await _cacheManager.HrComponentCache.RemoveFromCache(id);

            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpPut("{id}")]
        public async Task<IActionResult> UpdateHrComponent(int id, [FromBody] UpdateHrComponentViewModel model)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            var companyId = GetCompanyIdFromClaims();

            var hrComponent = await _hr.FindById(id, false);
            if (hrComponent == null)
                return NotFound();

            if (hrComponent.CompanyId != new Guid(companyId)) return Forbid();

            // Components marked as not editable are rejected with 400 before any change is made.
            if (!hrComponent.IsEditable) return BadRequest("Can't update element which is not editable");

            var needTeReloadUsers = false;

            // Users are reloaded only when a component hidden both in user details and in the
            // contact list becomes visible in at least one. Example: both stored flags false and
            // model.VisibleInContactList true sets the flag. Hiding a visible component does not
            // set it here.
            if (model.VisibleInUserDetails || model.VisibleInContactList)
            {
                if (!hrComponent.VisibleInContactList && !hrComponent.VisibleInUserDetails)
                {
                    needTeReloadUsers = true;
                }
            }

            // The role set counts as changed when the counts differ or when a stored role has no
            // model role equal in Id, ParentId and Source. Example: stored (A, p1, s) and model
            // (A, p2, s) have equal counts but no exact match, so it counts as changed.
            if (model.RoleIds.Count != hrComponent.Roles.Count || hrComponent.Roles.Any(c =>
                    model.RoleIds.All(role =>
                        role.Id != c.ApplicationRoleId || role.ParentId != c.ParentId || role.Source != c.Source)))
            {
                needTeReloadUsers = true;

                // Only when roles changed and the model has no parent or parent 0, roles with a
                // ParentId are dropped, leaving only top-level roles for the update.
                if (!model.ParentId.HasValue || model.ParentId.Value == 0)
                {
                    model.RoleIds = model.RoleIds.Where(c => c.ParentId is null).ToList();
                }
            }

            // The repository applies the model to the tracked entity and returns whether the
            // user-level cache must be rebuilt.
            var reloadUserCache = await _hr.Update(model, hrComponent);

            await _unitOfWork.CompleteAsync();

            _logger.LogInformation($"Hr component {hrComponent.Name} updated.");

            // After the commit, the cache entry of the component, and of its parent if one was
            // given, is reloaded from the context.
            await _cacheManager.HrComponentCache.LoadByCondition(c => c.Id == hrComponent.Id, _context);
            if (model.ParentId.HasValue)
            {
                await _cacheManager.HrComponentCache.LoadByCondition(c => c.Id == model.ParentId.Value, _context);
            }

            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(companyId);
            _tempContainer.FillStructureAndContactModule(companyId, infoStructureAndContacModule);
            await _hub.ReloadContactModuleConfig(companyId);
            await _hub.ReloadHrComponents(companyId);

            // needTeReloadUsers was set by the visibility and role comparisons above, both made
            // against the stored values before Update ran.
            if (needTeReloadUsers)
                await _hub.ReloadUsers(companyId);

            await _cacheManager.HrComponentCache.LoadByCondition(c => c.Id == hrComponent.Id, _context);
            if (reloadUserCache)
            {
                // The background refresh is queued only when the repository asked for it.
                _jobManager.EnqueueHrComponentCacheRefresh(GuidCompanyId);
            }

            // The returned resource is mapped from the tracked entity, so it shows the values
            // after the update.
            var mapped = _mapper.Map<HrComponentModel, HrComponentModelResource>(hrComponent);
            return Ok(mapped);
        }

        //POST /api/HrComponent          
        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpPost]
        public async Task<IActionResult> CreateHrComponent([FromBody] CreateHrComponentViewModel model)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            var companyId = GetCompanyIdFromClaims();

            // Create receives the company id as the claim string; the new Id is read only after
            // CompleteAsync has saved the entity.
            var createdItem = await _hr.Create(model, companyId);

            await _unitOfWork.CompleteAsync();

            _logger.LogInformation("Component " + model.Name + " created.");

            // Unlike update and delete, creating a component sends only the component reload and
            // does not rebuild the contact-module data.
            await _hub.ReloadHrComponents(companyId);

            await _cacheManager.HrComponentCache.LoadByCondition(c => c.Id == createdItem.Id, _context);
            // A component created inside a grouped component also refreshes the cache entry of
            // that parent.
            if (model.GroupedComponentId.HasValue)
            {
                await _cacheManager.HrComponentCache.LoadByCondition(c => c.Id == model.GroupedComponentId.Value, _context);
            }

            return Ok(createdItem.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpPost("virtual/{hrComponentModelId}")]
        public async Task<IActionResult> CreateVirtualHrComponent(int hrComponentModelId,
            [FromBody] CreateHrComponentViewModel model, [FromQuery] int? attributeParentId)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            var companyId = GetCompanyIdFromClaims();

            // attributeParentId is optional and comes from the query string, not from the body.
            var createdItem = await _hr.CreateVirtual(model, hrComponentModelId, companyId, attributeParentId);

            await _unitOfWork.CompleteAsync();

            _logger.LogInformation("Component " + model.Name + " created.");

            await _hub.ReloadHrComponents(companyId);

            await _cacheManager.HrComponentCache.LoadByCondition(c => c.Id == createdItem.Id, _context);
            if (model.GroupedComponentId.HasValue)
            {
                await _cacheManager.HrComponentCache.LoadByCondition(c => c.Id == model.GroupedComponentId.Value, _context);
            }
            // A virtual component always queues the company cache refresh, where an update does so
            // only when the repository asks for it.
            _jobManager.EnqueueHrComponentCacheRefresh(new Guid(companyId));

            return Ok(createdItem.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpDelete("virtual/{hrComponentModelId}")]
        public Task<IActionResult> RemoveVirtualHrComponent(int hrComponentModelId)
        {
            // The removal is done entirely by the mediator command; FromResultAsync turns its
            // result into the HTTP response.
            return FromResultAsync(Mediator.Send(new RemoveHrComponentVirtualCommand(hrComponentModelId)));
        }


        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("group")]
        public async Task<IActionResult> CreateHrComponentGroup([FromBody] HrComponentContactGroupResource model)
        {
            if (!ModelState.IsValid) return BadRequest(ModelState.GetMessage());

            // The group is created with the Guid company id, while the cache refresh and hub
            // message below use the string CompanyId. Only the contact-module configuration is
            // reloaded, not the component list.
            var createdGroup = await _hr.CreateHrGroup(model.Name, GuidCompanyId);

            await _unitOfWork.CompleteAsync();

            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(CompanyId);
            _tempContainer.FillStructureAndContactModule(CompanyId, infoStructureAndContacModule);

            await _hub.ReloadContactModuleConfig(CompanyId);

            return Ok(new HrComponentContactGroupResource
            {
                Id = createdGroup.Id,
                Name = createdGroup.Name
            });
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("company-range")]
        public async Task<IActionResult> IncludeHrComponentToTheCompanyRange([FromBody] List<HrComponentIncludeToModuleModel> models)
        {
            // Calls the single-item action directly and passes reload true only for the last item,
            // so with 3 models the flags are false, false, true and the rebuild and hub messages
            // run once. The results of the individual calls are not checked, so the endpoint
            // returns 200 even if an item got NotFound. An empty list does no reload at all.
            for (var index = 0; index < models.Count; index++)
            {
                await IncludeHrComponentToTheCompany(models[index], index == models.Count - 1);
            }

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("group/reorder")]
        public async Task<IActionResult> ReorderGroups([FromBody] List<int> ids)
        {
            // Loads every group of the caller's company. OrderList receives them with the
            // requested id order, and SaveChangesAsync then writes whatever it changed on the
            // tracked entities.
            var groups = (await _context.HrComponentContactGroups
                .Where(c => c.CompanyId == GuidCompanyId).ToListAsync()).ToList();

            groups.OrderList(ids);

            await _context.SaveChangesAsync();

            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(CompanyId);
            _tempContainer.FillStructureAndContactModule(CompanyId, infoStructureAndContacModule);
            await _hub.ReloadContactModuleConfig(CompanyId);

            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("contact/reorder/{groupId}")]
        public async Task<IActionResult> ReorderContactElements([FromBody] List<int> ids, int groupId)
        {
            // Only the contact entries of one group whose models belong to the caller's company
            // are loaded and reordered.
            var groups = (await _context.HrComponentContact
                .Where(c => c.HrComponentContactGroupId == groupId &&
                            c.HrComponentModel.CompanyId == GuidCompanyId).ToListAsync()).ToList();

            groups.OrderList(ids);

            await _context.SaveChangesAsync();

            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(CompanyId);
            _tempContainer.FillStructureAndContactModule(CompanyId, infoStructureAndContacModule);
            await _hub.ReloadContactModuleConfig(CompanyId);

            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("company")]
        public async Task<IActionResult> IncludeHrComponentToTheCompany(
            [FromBody] HrComponentIncludeToModuleModel model, bool reload = true)
        {
            if (!ModelState.IsValid) return BadRequest(ModelState.GetMessage());

            var companyId = GetCompanyIdFromClaims();
            // A blank company claim is rejected before any lookup.
            if (string.IsNullOrWhiteSpace(companyId)) return Forbid();

            var hrComponent = await _hr.FindById(model.Id, false);
            if (hrComponent == null) return NotFound();

            if (hrComponent.CompanyId != new Guid(companyId)) return Forbid();

            // An existing contact entry is deleted and saved first, then the component is loaded
            // again. If the entry is still there, the request fails with 400, so a component
            // appears only once in the contact module and being included again moves it to the new
            // group.
            if (hrComponent.HrComponentContact != null)
            {
                _context.HrComponentContact.Remove(hrComponent.HrComponentContact);
                await _context.SaveChangesAsync();

                hrComponent = await _hr.FindById(model.Id, false);

                if (hrComponent.HrComponentContact != null) return BadRequest();
            }

            // A group name takes precedence over GroupId: the group is found by name in the
            // company, or created, and its id replaces the one sent.
            if (!string.IsNullOrWhiteSpace(model.GrName))
            {
                model.GroupId = await _hr.GetGroupIdByNameCreateIfNotExists(GuidCompanyId, model.GrName);
            }

            // With neither a name nor an id there is no target group, so the request gets 400.
            if (!model.GroupId.HasValue)
                return BadRequest("Group id is null");

            var hrComponentContact = await _hr.IncludeHrComponent(hrComponent, model.GroupId.Value);

            // Every included component also gets the default role with Employee as its source,
            // saved in the same commit.
            await _hr.AddDefaultEmployeeRole(hrComponent, ApplicationRoleHrComponentModelSource.Employee);

            await _unitOfWork.CompleteAsync();

            _logger.LogInformation("Hr component " + hrComponent.Name + " included to the company.");

            // reload is false for all items of a range call except the last, which skips the cache
            // rebuild and hub messages for those items.
            if (reload)
            {
                await _companyRepository.ReloadStructureAndContactModuleCache(companyId);
                await _hub.ReloadAllData(companyId);
                await _hub.ReloadHrComponents(companyId);
            }

            // The response is read again from the database by the new contact id. FirstAsync
            // throws if that row is missing, where other lookups here return null.
            var createdItem = await _context.HrComponentContact.Select(c => new ContactElementDto()
            {
                Id = c.Id,
                Name = c.HrComponentModel.Name,
                ElementId = c.HrComponentModelId
            }).FirstAsync(c => c.Id == hrComponentContact.Id);

            return Ok(createdItem);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpDelete("company/{id}")]
        public async Task<IActionResult> ExcludeHrComponentFromCompany(int id)
        {
            var companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId)) return Forbid();

            var hrComponent = await _hr.FindById(id, false);
            if (hrComponent == null) return NotFound();

            if (hrComponent.CompanyId != new Guid(companyId)) return Forbid();

            // A component that is not in the contact module gets 403, not 404.
            if (hrComponent.HrComponentContact == null) return Forbid();


            await _hr.ExcludeHrComponent(hrComponent);

            await _unitOfWork.CompleteAsync();

            _logger.LogInformation("Hr component " + hrComponent.Name + " excluded from the company.");

            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(companyId);
            _tempContainer.FillStructureAndContactModule(companyId, infoStructureAndContacModule);
            await _hub.ReloadAllData(companyId);
            await _hub.ReloadHrComponents(companyId);

            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationNotificationCreateEdit)]
        [HttpPut("configuration/notification")]
        public async Task<IActionResult> ManageNotificationConfiguration([FromBody] ManageHrComponentNotificationCommand command)
        {
            var companyId = GetCompanyIdFromClaims();

            var result = await Mediator.Send(command);

            // Users are reloaded only when the command returns a value.
            if (result.HasValue)
            {
                await _hub.ReloadUsers(companyId);
            }

            return Ok(result);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationNotification)]
        [HttpGet("configuration/notification/{id}")]
        public async Task<IActionResult> GetNotificationConfiguration(int id)
        {
            // The exception type caught here becomes a 400 whose body is the exception object; any
            // other exception passes through.
            try
            {
                var result = await Mediator.Send(new GetHrComponentNotificationQuery(id));


                return Ok(result);
            }
            catch (SepException e)
            {
                return BadRequest(e);
            }
        }

        [Authorize(Policy = AuthRoles.CanAdministrationNotification)]
        [HttpGet("configuration/notification")]
        public async Task<IActionResult> GetNotificationConfigurationList()
        {
            try
            {
                var result = await Mediator.Send(new GetListHrComponentNotificationQuery());


                return Ok(result);
            }
            catch (SepException e)
            {
                return BadRequest(e);
            }
        }

        [Authorize(Policy = AuthRoles.CanAdministrationNotificationDelete)]
        [HttpDelete("configuration/notification/{id}")]
        public async Task<IActionResult> DeleteNotificationConfiguration(int id)
        {
            var companyId = GetCompanyIdFromClaims();
            // The related collections and child objects are loaded so EF tracks them with the
            // notification and handles them in the same delete according to the model's delete
            // rules.
            var notification = await _context.HrComponentNotifications
                .Include(x=>x.Roles)
                .Include(x=>x.ElementDictionaryValues)
                .Include(x=>x.HrComponentNotificationOne)
                .Include(x=>x.HrComponentNotificationTwo)
                .Include(x=>x.RolesToSend)
                .Include(x=>x.HrComponentNotificationInterval)
                .Include(x=>x.ExcludedUserIds)
                .FirstOrDefaultAsync(x => x.Id == id);
            // A missing notification and one owned by another company both get a plain 400, so
            // callers cannot tell which case happened.
            if (notification == null || notification.CompanyId != new Guid(companyId))
            {
                return BadRequest();
            }
            _context.Remove(notification);
            await _context.SaveChangesAsync();
            
            await _hub.ReloadUsers(companyId);


            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanHrComponentNotificationWidget)]
        [HttpGet("notification")]
        public async Task<IActionResult> GetHrComponentWidgetData()
        {
            // Every exception from the query is thrown again as the application's exception type,
            // and only the message is kept.
            try
            {
                var result = await Mediator.Send(new GetHrComponentNotificationWidgetQuery());

                return Ok(result);
            }
            catch (Exception e)
            {
                throw new SepException(e.Message);
            }
        }

        [Authorize(Policy = AuthRoles.CanHrComponentUserValueRemove)]
        [HttpDelete("user-value/{guid}/{valueIndex}")]
        public async Task<int> DeleteHrComponentUserValue(string guid, int valueIndex)
        {
            // The command is given the value guid and the value index exactly as they appear in
            // the route. Its integer result is returned as-is after all company data is reloaded
            // on clients.
            var companyId = GetCompanyIdFromClaims();
            var result =
                await Mediator.Send(new RemoveHrComponentUserValueCommand(guid, valueIndex));

            await _hub.ReloadAllData(companyId);

            return result;
        }

        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        [HttpPut("export-configuration")]
        public Task<IActionResult> PutExportConfiguration([FromBody] PutHrComponentModelExportConfigurationCommand command)
        {
            // Export configuration read and write are handled entirely by mediator requests, and
            // the base controller turns their results into responses.
            return FromResultAsync(Mediator.Send(command));
        }

        [Authorize]
        [HttpGet("export-configurations")]
        public Task<IActionResult> GetExportConfigurations()
        {
            return FromResultAsync(Mediator.Send(new GetHrComponentModelExportConfigurationsQuery()));
        }
    }
}
