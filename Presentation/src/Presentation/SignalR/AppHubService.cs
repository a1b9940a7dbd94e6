/*
 * Pushes real-time SignalR messages to browser connections from outside the hub, through
 * IHubContext<AppHub>. Each method asks IHubConnectionService for the tracked connections, narrows
 * them by company, user or role claim, builds a payload and sends it under a fixed event name.
 * Most payloads are JSON strings, either mapped to a resource type with AutoMapper or built from
 * anonymous objects, and all are serialized with one shared camelCase options instance. A few
 * methods send to each connection separately, because the payload depends on that viewer's roles,
 * hierarchy, language or read state. A new connection is sent its unseen news counts and the
 * company's overtime calculation type, which is cached in memory.
 */
using Application;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Signalr;
using AutoMapper;
using Domain;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

using Application.CaApplication.Mappings;
using Application.CaApplication.News.Queries;
using Application.Abstractions;
using Domain.Abstractions;
using Application.CaApplication.Abstractions.Access;

namespace Presentation.SignalR
{
    /// <summary>
    /// Keeps no state of its own between calls apart from the injected services; every send reads
    /// the connection list afresh, so a message reaches only the connections tracked at the moment
    /// of the call.
    /// </summary>
    public class AppHubService : IAppHubService
    {
        private readonly IHubContext<AppHub> _hubContext;
        private readonly IMapper _mapper;
        private readonly IHubConnectionService _hubConnectionService;
        /// <summary>
        /// Serves the unseen news query and the repository-side cached user lookup and structure
        /// building; some methods below look users up here and others through _userCache.
        /// </summary>
        private readonly IRepositoryWrapper _repository;
        /// <summary>
        /// Looks users up by identifier for GetActiveUsers and the list overload of UserUpdate, and
        /// is passed on to the permission checks and the resource mapper.
        /// </summary>
        private readonly ICache _userCache;
        /// <summary>
        /// Not read directly in this class; it is only passed through to
        /// AdministrationUserContactResource.Map.
        /// </summary>
        private readonly ICacheManager _cacheManager;
        /// <summary>
        /// Holds the per-company overtime calculation type read in InitialUserHubMessage.
        /// </summary>
        private readonly IMemoryCache _memoryCache;
        /// <summary>
        /// Used in InitialUserHubMessage to open a scope, so a scoped IAccessService can be
        /// resolved from this service.
        /// </summary>
        private readonly IServiceScopeFactory _scopeFactory;
        /// <summary>
        /// Read directly only for the company overtime configuration lookup.
        /// </summary>
        private readonly IAppDbContext _context;
        /// <summary>
        /// Only stores the dependencies; no work happens until a send method is called.
        /// </summary>
        public AppHubService(
            IHubContext<AppHub> hubContext,
            IMapper mapper,
            IHubConnectionService hubConnectionService,
            IRepositoryWrapper repository,
            ICache userCache,
            ICacheManager cacheManager,
            IMemoryCache memoryCache,
            IServiceScopeFactory scopeFactory,
            IAppDbContext context
            )
        {
            _repository = repository;
            _userCache = userCache;
            _cacheManager = cacheManager;
            _memoryCache = memoryCache;
            _scopeFactory = scopeFactory;
            _context = context;
            _hubContext = hubContext;
            _mapper = mapper;
            _hubConnectionService = hubConnectionService;
        }
        /// <summary>
        /// Sends one connection its initial state: unseen news counts filtered by access, and the
        /// overtime calculation type. The company id must parse as a GUID before anything else
        /// runs.
        /// </summary>
        public async Task InitialUserHubMessage(HubConnection connection)
        {
            // The connection stores its company id as a string; new Guid throws if it is not a
            // valid GUID.
            var companyId = new Guid(connection.CompanyId);
            using (IServiceScope serviceScope = _scopeFactory.CreateScope())
            {
                // Loads the candidate news for this user and company; per-item access filtering
                // happens later, inside SendUnseenNewsStatus, with the scoped access service.
                var publishedNews = await _repository.News.UnseenNewsForUserAsync(connection.UserIdentifier, companyId);
                // The overtime calculation type is cached per company for one hour, so
                // configuration changes can take up to an hour to reach newly connected clients.
                var calculationOvertime = await _memoryCache.GetOrCreateAsync(Constants.CacheKeys.OvertimeCalculationType(companyId), async entry =>
                {
                    entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(60);
					// Companies with no overtime configuration fall back to DbCalculation.
					return (await _context.CompanyOvertimeConfigurations.FirstOrDefaultAsync(x => x.CompanyId == companyId))?.CalculationType ?? OvertimeCalculationType.DbCalculation;
				});
                // The scope supplies the IAccessService and stays open until both sends have
                // completed; awaiting outside the using block would dispose it too early.
                Task notifyUser = SendUnseenNewsStatus(new[] { connection }, publishedNews, serviceScope.ServiceProvider.GetRequiredService<IAccessService>());
                // Sent only to this connection, as a JSON string whose single property is named
                // type, built with the camelCase options.
                Task notifyUserPref = SendTargetedMethodAsync(connection, "overtime-calc-type", new { type= calculationOvertime });
                // Both sends run concurrently; if either fails, the awaited WhenAll rethrows and
                // the using block still disposes the scope.
                await Task.WhenAll(notifyUser, notifyUserPref);
            }
        }

        /// <summary>
        /// Yields one entry per distinct user and company pair, so a user connected in several tabs
        /// is returned once per company.
        /// </summary>
        public IEnumerable<(ApplicationUser, Guid)> GetActiveUsers()
        {
            // Reads the current connection snapshot. The result is lazy, so each enumeration by
            // the caller queries the connection service again. The tuple Distinct runs before the
            // user lookup, so the cache is hit once per pair. Example: connections (u1, c1), (u1,
            // c1), (u1, c2) yield two entries. A company id that is not a GUID throws during
            // enumeration, not when this method is called.
            return _hubConnectionService.GetConnections()
                .Select(c => (c.UserIdentifier, c.CompanyId))
                .Distinct()
                .Select(x => (_userCache.FindUser(x.UserIdentifier), new Guid(x.CompanyId)))
                .Where(x => x.Item1 is not null);
        }

        /// <summary>
        /// Returns null when the user is not in the cache.
        /// </summary>
        private UserStructure GetHierarchiesIdsForUser(string userId, Guid companyId)
        {
            // Uses the repository's cached lookup rather than _userCache.
            var user = _repository.User.FindFromCache(userId);

            if (user is null)
            {
                return null;
            }

            // Builds the company-specific structure for the user; callers pass its GetUserIds
            // result into the resource mapper.
            return _repository.User.BuildUserStructure(companyId, user);
        }

        /// <summary>
        /// Broadcasts a new application to every connection of the given company as a mapped
        /// ApplicationResource; nothing is sent when the company has no connections.
        /// </summary>
        public async Task ApplicationCreate(Domain.Application application, string companyId)
        {
            // Materialized once, so the count check and the send use the same ids.
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();

            if (connections.Count > 0)
            {
                var response = MapObjectToJson<Domain.Application, ApplicationResource>(application);

                await _hubContext.Clients.Clients(connections).SendAsync("application_add", response);
            }
        }
        /// <summary>
        /// Forces every tracked connection of every company to log out. Sends are awaited one after
        /// another, so a failing send stops the rest. Unlike Logout, this does not remove the
        /// tracked connections.
        /// </summary>
        public async Task LogoutAll()
        {
            var connections = _hubConnectionService.GetConnections();

            foreach (var connection in connections)
            {
                // Each connection is told which user is being logged out, one message per
                // connection.
                await _hubContext.Clients.Client(connection.ConnectionId).SendAsync("user_logout_force", connection.UserIdentifier);
            }
        }
        /// <summary>
        /// Covers all connections of the user, with no company filter.
        /// </summary>
        public async Task Logout(string userId)
        {
            var connections = _hubConnectionService.GetConnectionsByUserId(userId).ToList();

            if (connections.Count > 0)
            {
                // Connections are removed from the tracking service before the message is sent, so
                // the forced logout goes to ids already captured in the list above.
                _hubConnectionService.RemoveByUserId(userId);

                await _hubContext.Clients.Clients(connections).SendAsync("user_logout_force", userId);
            }
        }
        #region category
        /// <summary>
        /// The company is taken from the category itself. The three category methods share this
        /// connection lookup and differ only in event name and payload.
        /// </summary>
        public async Task CategoryCreate(ApplicationCategory category)
        {
            var connections = _hubConnectionService.GetConnectionIds(category.CompanyId.ToString()).ToList();

            if (connections.Count > 0)
            {
                var response = MapObjectToJson<ApplicationCategory, ApplicationCategoryResource>(category);

                await _hubContext.Clients.Clients(connections).SendAsync("category_add", response);
            }
        }

        public async Task CategoryUpdate(ApplicationCategory category)
        {
            var connections = _hubConnectionService.GetConnectionIds(category.CompanyId.ToString()).ToList();

            if (connections.Count > 0)
            {
                var response = MapObjectToJson<ApplicationCategory, ApplicationCategoryResource>(category);

                await _hubContext.Clients.Clients(connections).SendAsync("category_update", response);
            }
        }

        public async Task CategoryRemove(ApplicationCategory category)
        {
            var connections = _hubConnectionService.GetConnectionIds(category.CompanyId.ToString()).ToList();

            if (connections.Count > 0)
            {
                // Removal sends just the category id as a raw argument, not a JSON string.
                await _hubContext.Clients.Clients(connections).SendAsync("category_remove", category.Id);
            }
        }
        #endregion


        #region Translation
        /// <summary>
        /// Tells every connection of the company to reload translations. Unlike most methods here
        /// there is no empty check, so the send call is made even for an empty id list, and null is
        /// passed as the single argument.
        /// </summary>
        public async Task ReloadTranslations(string companyId)
        {
            var connections = _hubConnectionService.GetConnections(companyId);

            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("reloadTranslations", null);
        }
        #endregion

        #region HrHistory
        public async Task HrHistoryUpdated(int componentId, string userId, string companyId)
        {
            var connections = _hubConnectionService.GetConnections(companyId);

            // A connection qualifies when one of its rol claims grants either history role, or
            // when it belongs to the user whose history changed. The owner test sits inside the
            // claim check, so the owner's connection matches only if it carries at least one rol
            // claim. Example: for userId u5, a u5 connection with one rol claim of any value
            // matches; a u5 connection with no rol claims does not.
            connections = connections.Where(c =>
                c.Claims.Any(cl => cl.Type == nameof(Roles.rol) && (cl.Value == AuthRoles.CanStructureAndContactUserDetailsHistory || cl.Value == AuthRoles.CanStructureAndContactUserDetailsHistoryManage || c.UserIdentifier == userId))
            );

            // Produces a JSON string with camelCase names, componentId and userId.
            string json = JsonSerializer.Serialize(new { ComponentId = componentId, UserId = userId }, CamelCaseSerializerOptions);

            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("hrHistoryUpdated", json);
        }

        #endregion 

        #region HrComponentGroup
        /// <summary>
        /// Only connections holding the CanAdministrationContact role claim receive group changes;
        /// the whole mapped group is sent on removal as well as on add.
        /// </summary>
        public async Task HrComponentGroupRemove(HrComponentContactGroup group, string companyId)
        {
            var connections = _hubConnectionService.GetConnections(companyId);

            connections = connections.Where(c =>
                c.Claims.Any(cl => cl.Type == nameof(Roles.rol) && cl.Value == AuthRoles.CanAdministrationContact)
            );

            var json = MapObjectToJson<HrComponentContactGroup, HrComponentContactGroupResource>(group);

            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("hrComponentGroupRemove", json);
        }

        public async Task HrComponentGroupAdd(HrComponentContactGroup group, string companyId)
        {
            var connections = _hubConnectionService.GetConnections(companyId);

            connections = connections.Where(c =>
                c.Claims.Any(cl => cl.Type == nameof(Roles.rol) && cl.Value == AuthRoles.CanAdministrationContact)
            );

            var json = MapObjectToJson<HrComponentContactGroup, HrComponentContactGroupResource>(group);

            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("hrComponentGroupAdd", json);
        }

        /// <summary>
        /// Uses the same role filter as the group methods; the event carries no arguments.
        /// </summary>
        public async Task ReloadHrComponents(string companyId)
        {
            var connections = _hubConnectionService.GetConnections(companyId);

            connections = connections.Where(c =>
                c.Claims.Any(cl => cl.Type == nameof(Roles.rol) && cl.Value == AuthRoles.CanAdministrationContact)
            );

            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("reloadHrComponents");
        }
        #endregion
        
        #region contact module config
        /// <summary>
        /// Filtered by the CanStructureAndContact role claim, which is a different claim from the
        /// one used for HR component changes.
        /// </summary>
        public async Task ReloadContactModuleConfig(string companyId)
        {
            var connections = _hubConnectionService.GetConnections(companyId);

            connections = connections.Where(c =>
                c.Claims.Any(cl => cl.Type == nameof(Roles.rol) && cl.Value == AuthRoles.CanStructureAndContact)
            );

            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("reloadContactModuleConfig");
        }
        #endregion

        #region Snack Message
        /// <summary>
        /// The caller chooses the recipients; the message string is sent as is, without JSON
        /// serialization.
        /// </summary>
        public async Task OpenSnackMessage(string message, IEnumerable<HubConnection> connections)
        {
            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("show_toast_translate", message);
        }
        #endregion

        #region UR_USER_AVATAR
        public async Task UpdateUserPhoto(string userId, string avatar)
        {
            // The avatar change goes to every connection of every company.
            var connections = _hubConnectionService.GetConnections().Select(c => c.ConnectionId).ToList();

            if (connections.Count > 0)
            {
                // The camelCase policy turns the anonymous property names into the payload keys
                // userId and avatar.
                var json = JsonSerializer.Serialize(new { userId, avatar }, CamelCaseSerializerOptions);

                await _hubContext.Clients.Clients(connections).SendAsync("user_photo_was_loaded", json);
            }
        }
        #endregion
        #region Translations

        /// <summary>
        /// Translation changes go to every connection of the company: add and update send the
        /// mapped TranslationResource, and delete sends only the id.
        /// </summary>
        public async Task TranslationAdd(Domain.Translations.Translation translation, string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();
            if (connections.Count > 0)
            {
                var response = MapObjectToJson<Domain.Translations.Translation, TranslationResource>(translation);
                await _hubContext.Clients.Clients(connections).SendAsync("translation_add", response);
            }
        }

        public async Task TranslationDelete(int id, string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();
            if (connections.Count > 0)
            {
                await _hubContext.Clients.Clients(connections).SendAsync("translation_delete", id);
            }
        }

        /// <summary>
        /// Unlike most methods, the progress object is handed to SignalR as an object rather than a
        /// JSON string, so its property naming follows the hub protocol's serializer settings, not
        /// CamelCaseSerializerOptions.
        /// </summary>
        public async Task TranslationValidationProgress(string companyId, int currentStep, int totalSteps, string currentEntityType, int processedCount, int createdCount)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();
            if (connections.Count > 0)
            {
                // Truncates toward zero and returns 0 when totalSteps is zero instead of dividing
                // by it. Example: step 2 of 3 gives 66.
                var progressData = new { CurrentStep = currentStep, TotalSteps = totalSteps, CurrentEntityType = currentEntityType, ProcessedCount = processedCount, CreatedCount = createdCount, ProgressPercentage = totalSteps > 0 ? (int)((double)currentStep / totalSteps * 100) : 0 };
                await _hubContext.Clients.Clients(connections).SendAsync("translation_validation_progress", progressData);
            }
        }

        /// <summary>
        /// The result is passed through as an object in the same way, so its shape is whatever the
        /// caller built.
        /// </summary>
        public async Task TranslationValidationCompleteWithResult(string companyId, object result)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();
            if (connections.Count > 0)
            {
                await _hubContext.Clients.Clients(connections).SendAsync("translation_validation_complete", result);
            }
        }

        public async Task TranslationUpdate(Domain.Translations.Translation translation, string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();
            if (connections.Count > 0)
            {
                var response = MapObjectToJson<Domain.Translations.Translation, TranslationResource>(translation);
                await _hubContext.Clients.Clients(connections).SendAsync("translation_update", response);
            }
        }
        #endregion

        #region users
        /// <summary>
        /// Builds the payload with the static AdministrationUserResourceMapper instead of
        /// AutoMapper.
        /// </summary>
        public async Task UpdateUserBlockFlag(ApplicationUser user)
        {
            var json = SerializeObject(AdministrationUserResourceMapper.ToAdministrationUserContactResource(user));

            // Sent to every connected client regardless of company.
            await _hubContext.Clients.All.SendAsync("user_blocked", json);
        }

        public async Task UserLoggedIn(HubConnection connection, string companyId)
        {
            // Read once into a list, so the duplicate-user check and the recipient list come from
            // the same snapshot.
            var connections = _hubConnectionService.GetConnections(companyId).ToList();

            // Only the first connection of a user in the company announces the login; a second tab
            // or device of an already connected user sends nothing.
            if (connections.Any(conn => conn.ConnectionId != connection.ConnectionId && conn.UserIdentifier == connection.UserIdentifier))
            {
                return;
            }

            var connectionIds = connections.Select(c => c.ConnectionId).ToList();

            // The list still contains the new connection itself, so when it is the only one in the
            // company it is notified of its own login.
            if (connections.Count > 0)
            {
                // The payload is the connection itself mapped to HubConnectionResource, not the
                // user record.
                var response = MapObjectToJson<HubConnection, HubConnectionResource>(connection);

                await _hubContext.Clients.Clients(connectionIds).SendAsync("user_logged_in", response);
            }
        }

        /// <summary>
        /// Unlike UserLoggedIn, this has no check for the user's other connections, so each call is
        /// announced to all connections of the company.
        /// </summary>
        public async Task UserLogout(HubConnection connection, string companyId)
        {
            var connectionIds = _hubConnectionService.GetConnections(companyId).Select(c => c.ConnectionId).ToList();

            if (connectionIds.Count > 0)
            {
                var response = MapObjectToJson<HubConnection, HubConnectionResource>(connection);

                await _hubContext.Clients.Clients(connectionIds).SendAsync("user_logout", response);
            }
        }

        /// <summary>
        /// Group deletion goes to the whole company with just the id, while creation and update
        /// below go only to one user's connections.
        /// </summary>
        public async Task GroupDelete(int id, string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();

            if (connections.Count > 0)
            {
                await _hubContext.Clients.Clients(connections).SendAsync("group_delete", id);
            }
        }

        /// <summary>
        /// Sends to the given user's connections within the given company; the group resource is
        /// serialized as is, with no mapping step.
        /// </summary>
        public async Task TargetGroupCreate(GroupResource group, string companyId, string userId)
        {
            var connections = _hubConnectionService.GetConnectionIdsByUserId(companyId, userId).ToList();

            if (connections.Count > 0)
            {
                var json = SerializeObject(group);

                await _hubContext.Clients.Clients(connections).SendAsync("group_create", json);
            }
        }

        /// <summary>
        /// Reloads for the whole company; the overload below narrows it to one user in the company.
        /// Both send the event with no arguments.
        /// </summary>
        public async Task ReloadFileManager(string companyId)
        {
            var connections = _hubConnectionService.GetConnections(companyId).ToList().Select(c => c.ConnectionId).ToList();
            if (connections.Count > 0)
            {
                await _hubContext.Clients.Clients(connections).SendAsync("file_manager_reload");
            }
        }
        public async Task ReloadFileManager(string companyId, string userId)
        {
            var connections = _hubConnectionService.GetConnectionIdsByUserId(companyId, userId).ToList();

            if (connections.Count > 0)
            {
                await _hubContext.Clients.Clients(connections).SendAsync("file_manager_reload");
            }
        }

        public async Task TargetGroupUpdate(GroupResource group, string companyId, string userId)
        {
            var connections = _hubConnectionService.GetConnectionIdsByUserId(companyId, userId).ToList();

            if (connections.Count > 0)
            {
                var response = SerializeObject(group);

                await _hubContext.Clients.Clients(connections).SendAsync("group_update", response);
            }
        }

        /// <summary>
        /// There is no empty check, so the send call runs even when the company has no connections,
        /// with null as the single argument.
        /// </summary>
        public async Task ReloadUsers(string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId);

            await _hubContext.Clients.Clients(connections.ToList()).SendAsync("reload_users", null);
        }
        /// <summary>
        /// Same shape as ReloadUsers, with a different event name.
        /// </summary>
        public async Task ReloadAllData(string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId);

            await _hubContext.Clients.Clients(connections.ToList()).SendAsync("reload_data", null);
        }

        public async Task CompanyCreate(Company company)
        {
            // Company creation is sent only to connections holding role claim 110, from any
            // company.
            var connections = _hubConnectionService.GetConnections()
                .Where(conn => conn.Claims.Any(cl => cl.Type == nameof(Roles.rol) && cl.Value == AuthRoles.CanAdministrationCompany))
                .Select(c => c.ConnectionId).ToList();

            if (connections.Count > 0)
            {
                var response = MapObjectToJson<Company, CompanyResource>(company);

                await _hubContext.Clients.Clients(connections).SendAsync("company_create", response);
            }
        }

        public async Task CompanyUpdate(Company company)
        {
            var companyResource = _mapper.Map<Company, CompanyResource>(company);
            companyResource.LoadLicenses(company, _mapper);
            var json = SerializeObject(companyResource);

            // Broadcast to all clients of all companies; licenses are loaded onto the resource
            // before serializing.
            await _hubContext.Clients.All.SendAsync("company_update", json);
        }

        /// <summary>
        /// Sends each connection of the company its own view of the updated users, one message per
        /// connection in sequence, so every viewer costs one mapping.
        /// </summary>
        public async Task UserUpdate(List<ApplicationUser> users, string companyId, InfoStructureAndContacModule contactModule)
        {
            var connections = _hubConnectionService.GetConnections(companyId).ToList();

            foreach (var conn in connections)
            {
                // A connection whose user is not in the cache is skipped.
                var user = _userCache.FindUser(conn.UserIdentifier);
                // This overload looks the viewer up through _userCache, while the single-user
                // overload and UserCreate use the repository's cache.
                if (user is null)
                {
                    continue;
                }

                // Roles, hierarchy and permission flags are read for each receiving connection,
                // because the payload is tailored to what that viewer may see.
                var roles = user.GetUserRoles(new Guid(companyId)).ToList();

                // GetHierarchiesIdsForUser looks the viewer up again, this time through the
                // repository cache; its user ids go to the mapper together with the two permission
                // flags below.
                var hierarchy = GetHierarchiesIdsForUser(conn.UserIdentifier, new Guid(companyId));
                var userHierarchyIds = hierarchy.GetUserIds(true, true);

                var canLoadAllRoles = user.CanLoadAllRoles(companyId, _userCache);
                var canStructureAndContactAdminView = user.CanStructureAndContactAdminView(companyId, _userCache);

                // Unlike the single-user overloads, this passes true as the last argument to the
                // mapper.
                var json = SerializeObject(AdministrationUserContactResource.Map(user.Id, roles, users, _mapper, contactModule, companyId, userHierarchyIds, canLoadAllRoles, canStructureAndContactAdminView, _userCache, _cacheManager, true));

                // Sent to this one connection; a user with two tabs gets the payload built twice.
                await _hubContext.Clients.Client(conn.ConnectionId).SendAsync("user_update_range", json);
            }
        }

        /// <summary>
        /// The caller supplies the recipient connections; each one receives the created user,
        /// mapped for that viewer's roles, hierarchy and permissions.
        /// </summary>
        public async Task UserCreate(ApplicationUser user, string companyId, IEnumerable<HubConnection> connections, InfoStructureAndContacModule contactModule)
        {
            foreach (var conn in connections)
            {
                // The receiving user is looked up for each connection, while the parameter `user`
                // is the record that was created; the two names must not be swapped.
                var _user = _repository.User.FindFromCache(conn.UserIdentifier);
                if (_user is null)
                {
                    continue;
                }

                // Roles are taken for this company only, by parsing companyId as a GUID on each
                // iteration; an invalid id throws at the first connection with a cached user.
                var roles = _user.GetUserRoles(new Guid(companyId)).ToList();

                var hierarchy = GetHierarchiesIdsForUser(conn.UserIdentifier, new Guid(companyId));
                var userHierarchyIds = hierarchy.GetUserIds(true, true);

                var canLoadAllRoles = _user.CanLoadAllRoles(companyId, _userCache);
                var canStructureAndContactAdminView = _user.CanStructureAndContactAdminView(companyId, _userCache);

                var json = SerializeObject(AdministrationUserContactResource.Map(_user.Id, roles, user, _mapper, contactModule, companyId, userHierarchyIds, canLoadAllRoles, canStructureAndContactAdminView, _userCache, _cacheManager));

                await _hubContext.Clients.Client(conn.ConnectionId).SendAsync("user_create", json);
            }
        }

        /// <summary>
        /// Uses the same per-viewer mapping as UserCreate, but the recipients are all connections
        /// of the company and the event is user_update.
        /// </summary>
        public async Task UserUpdate(ApplicationUser user, string companyId, InfoStructureAndContacModule contactModule)
        {
            var connections = _hubConnectionService.GetConnections(companyId).ToList();

            foreach (var conn in connections)
            {
                var _user = _repository.User.FindFromCache(conn.UserIdentifier);
                if (_user is null)
                {
                    continue;
                }

                var roles = _user.GetUserRoles(new Guid(companyId)).ToList();

                var hierarchy = GetHierarchiesIdsForUser(conn.UserIdentifier, new Guid(companyId));
                var userHierarchyIds = hierarchy.GetUserIds(true, true);

                var canLoadAllRoles = _user.CanLoadAllRoles(companyId, _userCache);
                var canStructureAndContactAdminView = _user.CanStructureAndContactAdminView(companyId, _userCache);

                var json = SerializeObject(AdministrationUserContactResource.Map(_user.Id, roles, user, _mapper, contactModule, companyId, userHierarchyIds, canLoadAllRoles, canStructureAndContactAdminView, _userCache, _cacheManager));

                await _hubContext.Clients.Client(conn.ConnectionId).SendAsync("user_update", json);
            }
        }

        /// <summary>
        /// The region argument is the event name, so callers choose which client handler receives
        /// the progress.
        /// </summary>
        public async Task SendProgress(int number, int count, string region, string userId)
        {
            // Reaches the user's connections in every company, since no company is given.
            var connections = _hubConnectionService.GetConnectionsByUserId(userId).ToList();

            if (connections.Any())
            {
                // Rounding toward zero keeps the value at 99 until number equals count, so 100
                // means finished. Example: 199 of 200 gives 99.5, sent as 99. A count of zero
                // makes the decimal division throw.
                var percentage = (int)Math.Round(number / (decimal)count * 100, MidpointRounding.ToZero);

                // Example: 50 of 200 produces number 50, count 200 and percentage 25 in a
                // camelCase JSON string.
                var json = SerializeObject(new { Number = number, Count = count, Percentage = percentage });

                await _hubContext.Clients.Clients(connections).SendAsync(region, json);
            }
        }
        #endregion

        #region roles
        /// <summary>
        /// Role changes go to the whole company: create and update send the mapped
        /// ApplicationRoleResource, and delete sends only the id.
        /// </summary>
        public async Task RoleCreate(Domain.ApplicationRole role, string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();

            if (connections.Count > 0)
            {
                var response = MapObjectToJson<Domain.ApplicationRole, ApplicationRoleResource>(role);

                await _hubContext.Clients.Clients(connections).SendAsync("role_create", response);
            }
        }

        public async Task RoleDelete(int id, string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();

            if (connections.Count > 0)
            {
                await _hubContext.Clients.Clients(connections).SendAsync("role_delete", id);
            }
        }

        public async Task RoleUpdate(Domain.ApplicationRole role, string companyId)
        {
            var connections = _hubConnectionService.GetConnectionIds(companyId).ToList();

            if (connections.Count > 0)
            {
                var response = MapObjectToJson<Domain.ApplicationRole, ApplicationRoleResource>(role);

                await _hubContext.Clients.Clients(connections).SendAsync("role_update", response);
            }
        }
        #endregion

        #region import
        public async Task ImportStartUsers(IEnumerable<HubConnection> connections)
        {
            // The empty string is sent as an argument so clients receive a single-parameter call.
            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("import_start_users", String.Empty);
        }

        /// <summary>
        /// A generic no-payload send to caller-chosen connections; the ids are passed without
        /// materializing, and the argument is an empty string.
        /// </summary>
        public async Task Send(IEnumerable<HubConnection> connections, string method)
        {
            var connectionIds = connections.Select(c => c.ConnectionId);
            await _hubContext.Clients.Clients(connectionIds).SendAsync(method, String.Empty);
        }

        /// <summary>
        /// Sends to all of the user's connections, with no company filter.
        /// </summary>
        public async Task SendToUser(string userId, string method)
        {
            var connectionIds = _hubConnectionService.GetConnectionsByUserId(userId);
            await _hubContext.Clients.Clients(connectionIds).SendAsync(method, String.Empty);
        }

        /// <summary>
        /// The payload is serialized to a JSON string with the camelCase options before sending.
        /// </summary>
        public async Task SendToUser<T>(string userId, string method, T payload)
        {
            var connectionIds = _hubConnectionService.GetConnectionsByUserId(userId);

            await _hubContext.Clients.Clients(connectionIds)
                .SendAsync(method, SerializeObject(payload));
        }

        public async Task SendCompanyMethodAsync<T>(Guid companyId, string method, T content, CancellationToken cancellationToken = default)
        {
            // Filters by comparing the company id as a string against the connection's stored
            // value, so both must use the same Guid format.
            var connections = _hubConnectionService.GetConnections().Where(x => x.CompanyId == companyId.ToString());
            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId))
                .SendAsync(method, JsonSerializer.Serialize(content, CamelCaseSerializerOptions), cancellationToken);
        }

        /// <summary>
        /// Sends the same serialized content to each of the given connections; the cancellation
        /// token is passed to SignalR's send.
        /// </summary>
        public async Task SendTargetedMethodAsync<T>(IEnumerable<HubConnection> connections, string method, T content, CancellationToken cancellationToken = default)
        {
            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId))
                .SendAsync(method, JsonSerializer.Serialize(content, CamelCaseSerializerOptions), cancellationToken);
        }

        /// <summary>
        /// The single-connection form used by InitialUserHubMessage; the one id goes through the
        /// same Clients call.
        /// </summary>
        public async Task SendTargetedMethodAsync<T>(HubConnection connection, string method, T content, CancellationToken cancellationToken = default)
        {
            await _hubContext.Clients.Clients(connection.ConnectionId)
                .SendAsync(method, JsonSerializer.Serialize(content, CamelCaseSerializerOptions), cancellationToken);
        }

        public async Task ImportStartGroups(IEnumerable<HubConnection> connections)
        {
            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("import_start_groups", String.Empty);
        }

        /// <summary>
        /// The progress value is sent as a raw number, not a JSON string, so its range is whatever
        /// the caller computes.
        /// </summary>
        public async Task SetImportProgress(double progress, IEnumerable<HubConnection> connections)
        {
            await _hubContext.Clients.Clients(connections.Select(c => c.ConnectionId).ToList()).SendAsync("set_import_progress", progress);
        }
        #endregion
        #region News
        /// <summary>
        /// For each connection's user, counts how many accessible news items are unseen and how
        /// many new comments wait on items already seen, then sends that pair to that connection
        /// only. The access check runs per item and per connection.
        /// </summary>
        public async Task SendUnseenNewsStatus(IEnumerable<HubConnection> connections, List<News> publishedNews, IAccessService accessService)
        {
            foreach (var connection in connections)
            {
                // The user id comes from each connection, so two connections of one user each
                // repeat the same computation.
                var userId = connection.UserIdentifier;
                // Starts from (0, 0), so an empty or fully inaccessible news list still sends a
                // zero status instead of throwing.
                var (numberOfNews, newComment) = publishedNews
                    .Where(x => accessService.IsAccessible(x, x.CompanyId,userId))
                    .Aggregate((0, 0), (acc, news) =>
                    {
                        // Several Watched entries for the same user on one item are all summed
                        // below.
                        var watched = news.Watched.Where(w => w?.UserId == userId).ToList();
                        // A news item the user has no Watched entry for counts as one unseen news;
                        // otherwise only its pending comment counts are added. Example: three
                        // accessible items, one unwatched and two watched with 2 and 3 new
                        // comments, give (1, 5). A null entry in Watched is skipped by the
                        // null-conditional check.
                        return watched.Count == 0 ? (acc.Item1 + 1, acc.Item2) : (acc.Item1, acc.Item2 + watched.Sum(w => w.NewCommentsToSee));
                    });
                // UnSeenNews produces its own JSON through ToJson rather than through the shared
                // options.
                await _hubContext.Clients.Client(connection.ConnectionId).SendAsync("unseen_news", new UnSeenNews(numberOfNews, newComment).ToJson());
            }
        }
        #endregion
        #region Popup Message

        /// <summary>
        /// Sends a toast to the company's connections, or only to the listed recipients for a
        /// targeted toast, each in that connection's language.
        /// </summary>
        public async Task SendToastAsync(ToastNotification notification, CancellationToken cancellationToken = default)
        {
            // A toast without a company is dropped, since the company filter would otherwise match
            // no connection anyway.
            if (notification.CompanyId == Guid.Empty)
            {
                return;
            }

            // The filter is lazy; it is evaluated when the loop runs, against the connections
            // tracked at that moment.
            var connections = _hubConnectionService.GetConnections()
                .Where(x => x.CompanyId == notification.CompanyId.ToString());
            if (notification is ToastNotificationTargeted notificationTargeted)
            {
                // Targeted toasts are narrowed to their recipients after the company filter, so a
                // recipient connected under another company receives nothing.
                connections = connections.Where(x => notificationTargeted.Recipients.Contains(x.UserIdentifier));
            }

            // Sends are awaited one connection at a time.
            foreach (var connection in connections)
            {
                // The same notification instance is translated again for each connection before
                // being serialized, so the serialize call must stay after Translate inside the
                // loop or every recipient gets the last language.
                notification.Translate(connection.Language);

                var json = SerializeObject(notification);

                // The cancellation token is passed to each send.
                await _hubContext.Clients.Client(connection.ConnectionId).SendAsync("toast-notification", json, cancellationToken);
            }
        }
        #endregion
        /// <summary>
        /// Maps to the resource type first, so only resource fields reach the client, then
        /// serializes with camelCase names.
        /// </summary>
        private string MapObjectToJson<T1, T2>(T1 obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(_mapper.Map<T1, T2>(obj), CamelCaseSerializerOptions);
        }

        /// <summary>
        /// Shared and static because the options instance caches serialization metadata; creating
        /// one per call would repeat that work.
        /// </summary>
        private static readonly JsonSerializerOptions CamelCaseSerializerOptions = new() { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        /// <summary>
        /// Serializes with the shared camelCase options and no mapping step, so the object's own
        /// public properties form the payload.
        /// </summary>
        private static string SerializeObject<T>(T obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj, CamelCaseSerializerOptions);
        }
    }
}
