/*
 * Declares the server-to-client SignalR messages the application pushes. They cover login and
 * logout, user, company, role, group, category, translation and HR changes, import and validation
 * progress, toasts, and generic sends. Targeting varies by method: some take explicit
 * HubConnection collections, most take a string company id, some a user id, and
 * SendCompanyMethodAsync takes a Guid company id instead. Only SendToastAsync and
 * SendCompanyMethodAsync accept a cancellation token.
 */
using Application.Controllers.Resources;
using Application.Core.Models;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.Settlement;
using Application.CaApplication.Abstractions.Access;
using Domain;
using Domain.Translations;
using Translation = Domain.Translations.Translation;

namespace Application.Signalr;

public interface IAppHubService
{
    /// <summary>
    /// Addressed to one HubConnection rather than by ids.
    /// </summary>
    Task InitialUserHubMessage(HubConnection connection);
    Task LogoutAll();
    /// <summary>
    /// The company-wide overload. The next one narrows delivery to a single user within that
    /// company.
    /// </summary>
    Task ReloadFileManager(string companyId);    
    Task ReloadFileManager(string companyId, string userId);
    Task Logout(string userId);
    Task UpdateUserPhoto(string userId, string avatar);
    Task UserLoggedIn(HubConnection connection, string companyId);
    Task UserLogout(HubConnection connection, string companyId);
    /// <summary>
    /// Besides the user and company, it takes explicit connections and the contact module
    /// configuration.
    /// </summary>
    Task UserCreate(ApplicationUser user, string companyId, IEnumerable<HubConnection> connections, InfoStructureAndContacModule contactModule);
    Task UserUpdate(ApplicationUser user, string companyId, InfoStructureAndContacModule contactModule);
    /// <summary>
    /// The list overload, for several users under one company at once.
    /// </summary>
    Task UserUpdate(List<ApplicationUser> users, string companyId, InfoStructureAndContacModule contactModule);
    Task UpdateUserBlockFlag(ApplicationUser user);
    Task ApplicationCreate(Domain.Application application, string companyId);
    Task CategoryCreate(ApplicationCategory category);
    Task CategoryUpdate(ApplicationCategory category);
    Task CategoryRemove(ApplicationCategory category);
    Task TargetGroupCreate(GroupResource group, string companyId, string userId);
    Task TargetGroupUpdate(GroupResource group, string companyId, string userId);
    Task GroupDelete(int id, string companyId);
    Task CompanyCreate(Company company);
    Task CompanyUpdate(Company company);
    Task RoleUpdate(ApplicationRole role, string companyId);
    Task RoleCreate(ApplicationRole role, string companyId);
    Task RoleDelete(int id, string companyId);
    Task OpenSnackMessage(string message, IEnumerable<HubConnection> connections);
    Task ImportStartUsers(IEnumerable<HubConnection> connections);
    Task ImportStartGroups(IEnumerable<HubConnection> connections);
    Task SetImportProgress(double progress, IEnumerable<HubConnection> connections);
    Task ReloadAllData(string companyId);
    Task ReloadUsers(string companyId);
    Task TranslationAdd(Translation translation, string companyId);
    Task TranslationUpdate(Translation translation, string companyId);
    Task TranslationDelete(int id, string companyId);
    /// <summary>
    /// Reports the current step out of totalSteps, with running processed and created counts. The
    /// entity type may be null.
    /// </summary>
    Task TranslationValidationProgress(string companyId, int currentStep, int totalSteps,
        string? currentEntityType, int processedCount, int createdCount);

    /// <summary>
    /// The result is passed as object, so the caller decides its shape.
    /// </summary>
    Task TranslationValidationCompleteWithResult(string companyId, object result);

    Task ReloadContactModuleConfig(string companyId);
    Task ReloadHrComponents(string companyId);
    Task HrHistoryUpdated(int componentId, string userId, string companyId);
    /// <summary>
    /// Unlike the other members, it receives a service, IAccessService, as an argument.
    /// </summary>
    Task SendUnseenNewsStatus(IEnumerable<HubConnection> connections, List<News> publishedNews, IAccessService accessService);
    Task ReloadTranslations(string companyId);

    Task SendProgress(int number, int count, string region, string userId);
    /// <summary>
    /// Invokes a client method by name on the given connections, with no payload.
    /// </summary>
    Task Send(IEnumerable<HubConnection> connections, string method);
    Task SendToUser(string userId, string method);
    /// <summary>
    /// The generic overload, which carries a payload of any type.
    /// </summary>
    Task SendToUser<T>(string userId, string method, T payload);
    /// <summary>
    /// Broadcastuje toast do wszystkich aktywnych klientów w obrębie firmy/grupy SignalR.
    /// </summary>
    Task SendToastAsync(ToastNotification notification, CancellationToken cancellationToken = default);

    Task SendCompanyMethodAsync<T>(Guid companyId, string method, T content, CancellationToken cancellationToken = default);
    /// <summary>
    /// Yields each active user paired with a Guid. It is the only synchronous member here.
    /// </summary>
    IEnumerable<(ApplicationUser, Guid)> GetActiveUsers();
}
