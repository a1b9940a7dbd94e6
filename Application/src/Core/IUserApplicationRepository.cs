/*
 * Covers user applications from creation to export. That includes checking dates, duplicates and
 * conflicts, walking acceptance steps by role with deputies, rejection and cancellation,
 * notification emails, ERP posting and removal, and attachments. It also covers the HR items
 * attached to an application, which have their own access checks, values, acceptance and change
 * history. Applications, definitions and HR items are also exposed as cache services. Several
 * members come in pairs, taking either a Domain.Application definition or the ApplicationBase type
 * that ApplicationCache pairs with it.
 */
using System.Linq.Expressions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Dto;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.UserApplications;
using Microsoft.AspNetCore.Http;

namespace Application.Core;

public interface IUserApplicationRepository
{
    /// <summary>
    /// The caller passes an already built UserStructure together with the item's status and its
    /// pending acceptance user or role.
    /// </summary>
    bool ShowBadge(UserApplicationHrItemStatus status, string acceptanceUserId, int? acceptanceRoleId, string userId, UserStructure structure);
    Task HrItemRemoveFromErp(Guid companyId);
    Task HrItemExport(Guid companyId);
    Task<UserApplicationHrItemChangeHistoryResource> HrItemGetChangelogAsync(int id);
    Task ResendHrItem(int id);
    Task RejectHrItem(int id, string userId);
    bool HrItemEditAccess(string userId, Guid companyId, int hrItemId);
    bool HrItemAccess(string userId, Guid companyId, int hrItemId);
    /// <summary>
    /// Same check as the overload above, but it also hands back the cached HR item, so callers need
    /// no second lookup.
    /// </summary>
    bool HrItemAccess(string userId, Guid companyId, int hrItemId, out SettlementHrItemCacheModel item);
    bool HrItemAcceptAccess(string userId, Guid companyId, int hrItemId, bool allowEmptyValues = false);
    /// <summary>
    /// A separate check exists for forced acceptance, matching the force flag that AcceptHrItem
    /// takes.
    /// </summary>
    bool HrItemAcceptForceAccess(string userId, Guid companyId, int hrItemId, bool allowEmptyValues = false);
    List<SettlementHrItemCacheModel> GetHrItems(string userId, Guid companyId, bool importantOnly = false, bool showNullValues = true);
    /// <summary>
    /// The force and rejectIfNextQueue flags mirror those of Acceptance on whole applications.
    /// </summary>
    Task AcceptHrItem(int hrItemId, string userId, bool force = false, bool rejectIfNextQueue = false);
    ICacheService<UserApplicationHrItem, SettlementHrItemCacheModel> SettlementHrItemCache { get; }
    Task GenerateDefaultValues(int userApplicationId, string requestUserId);
    /// <summary>
    /// Same as GenerateDefaultValues, except that the caller supplies the proposals the defaults
    /// are drawn from.
    /// </summary>
    Task GenerateDefaultValuesUsingProposals(int userApplicationId, string requestUserId, List<UserApplicationHrItemProposal> proposals);
    /// <summary>
    /// Unlike RejectHrItem, this form takes no user id.
    /// </summary>
    Task RejectHrItemAsync(int id);
    Task<List<UserApplicationHrItemDto>> GetHrItemsDto(Expression<Func<UserApplicationHrItem, bool>> predicate);
    Task RemoveHrItem(int id);
    Task<int> CreateHrItemAsync(int applicationId, UserApplicationHrItemDto itemDto, string requestUserId);
    Task UpdateHrItemAsync(int id, string userId, UserApplicationHrItemUpdateModel itemDto);
    /// <summary>
    /// Returns a bool, unlike UpdateHrItemAsync; it takes both a value and a defaultValue.
    /// </summary>
    Task<bool> UpdateHrValue(int id, string value, string defaultValue, bool force, string userId);
    bool UpdateHrComment(int id, string comments);
    Result ApplicationOfChildcareValidationResult(int definitionId, string userId, DateTime date);
    /// <summary>
    /// The time bounds are nullable beside the required dates; on success the Result carries an
    /// EnsureCanCreateApplicationResult.
    /// </summary>
    Task<Result<EnsureCanCreateApplicationResult>> EnsureCanCreateApplication(int definitionId, string userId, string deputyId, Guid companyId, DateTime dateStart, DateTime dateEnd, DateTime? timeStart, DateTime? timeEnd);
    /// <summary>
    /// Takes the id of the application being changed; failure detail can come back both in the
    /// Result and through the out message.
    /// </summary>
    Result ValidateApplicationDateChangeConflict(int definitionId, int applicationId, string userId, Guid companyId, DateTime dateStart, DateTime dateEnd, DateTime? timeStart, DateTime? timeEnd, out string message);
    void ChangeErpStatusResendToErp(IEnumerable<int> ids);
    bool RequiredContinuityDaysValidated(string userId, int year, int applicationId, int calendarDays);
    bool UserApplicationAccess(string userId, Guid companyId, int userApplicationId);
    Task<bool> BonusWorkflowAccess(string userId, Guid companyId, int userApplicationId);
    void SetGroup(UserApplication a);
    Task SetAcceptanceStepProperty(UserApplication a);
    Task SetWorkDays(UserApplication a);
    List<UserApplicationCacheModel> GetUserApplications(string userId, Guid companyId, bool importantOnly = false, int[] filterByDefinitionIds = null);
    /// <summary>
    /// Returns plain start and end tuples for one user and day rather than application models.
    /// </summary>
    List<(DateTime StartTime, DateTime EndTime)> GetHourlyWorkTimeConflictApplicationsForDay(Guid companyId, string userId, DateTime day);
    /// <summary>
    /// The result tuple holds two separate counts, calendarDays and workDays. One overload loads
    /// the calendar itself; the other works on calendar days the caller has already loaded.
    /// </summary>
    Task<(int calendarDays, int workDays)> CalculateWorkDays(string userId, DateTime startDate, DateTime endDate, Guid companyId);
    (int calendarDays, int workDays) CalculateWorkDays(List<CalendarDay> userCalendarDays, DateTime startDate, DateTime endDate);
    ICacheService<UserApplication, UserApplicationCacheModel> UserApplicationCache { get; }
    ICacheService<Domain.Application, ApplicationBase> ApplicationCache { get; }
    Task CreateUserLocation(UserApplication application, Guid companyId);
    List<int> GetRequiredConflictErpIds(Guid companyId);
    /// <summary>
    /// includeRelations defaults to true, so callers who want a lighter load must pass false.
    /// </summary>
    Task<UserApplication> Find(int id, bool includeRelations = true);
    Task<UserApplication[]> FindAllByPeriod(Guid periodId, bool includeRelations = true);
    Task<List<ApplicationEmailQueueResource>> GetEmailQueue(Guid companyId);
    int? GetNextAcceptanceRoleId(IAcceptanceUserRolePair acceptanceUserRolePair, Domain.Application definition, ICollection<int> userRoleIds, out int highestUserRoleId);
    /// <summary>
    /// Returns the next acceptance role id, which is nullable, and reports the highest of the given
    /// user roles through the out value. Only the ApplicationBase overload can switch to the
    /// additional role path.
    /// </summary>
    int? GetNextAcceptanceRoleId(IAcceptanceUserRolePair acceptanceUserRolePair, ApplicationBase definition, ICollection<int> userRoleIds, out int highestUserRoleId, bool useAdditionalRolePath = false);
    Task<ApplicationAcceptanceType> Acceptance(UserApplication application, Domain.Application definition, string acceptancePerson, string note, ICollection<int> userRoleIds, bool force = false, bool rejectIfNextQueue = false, bool forceAdmin = false, bool fromEmail = false);
    /// <summary>
    /// All four flags default to false; the outcome comes back as an ApplicationAcceptanceType
    /// rather than a bool.
    /// </summary>
    Task<ApplicationAcceptanceType> Acceptance(UserApplication application, ApplicationBase definition, string acceptancePerson, string note, ICollection<int> userRoleIds, bool force = false, bool rejectIfNextQueue = false, bool forceAdmin = false, bool fromEmail = false);
    Task SetDeputy(UserApplication application, Domain.Application definition);
    Task SetDeputy(UserApplication application, ApplicationBase definition);
    string GetUserManager(string userId, Guid companyId);
    Task Reject(UserApplication application, string acceptancePerson, string note, bool fromEmail = false);
    /// <summary>
    /// Cancel returns a bool result, while Reject and DeputyAcceptance return a bare Task and
    /// RejectDeputy is synchronous.
    /// </summary>
    Task<bool> Cancel(UserApplication application, string acceptancePerson, string note, bool fromEmail = false);
    Task DeputyAcceptance(UserApplication application, string acceptancePerson, string note, bool fromEmail = false);
    void RejectDeputy(UserApplication application, string acceptancePerson, string note, bool fromEmail = false);
    /// <summary>
    /// Takes any number of email types in one call, plus whether the mail is periodic.
    /// </summary>
    void SendEmails(UserApplication application, ApplicationBase definition, string note, bool periodic, params UserApplicationEmailType[] types);
    Task ExportHrItemApplications(Guid companyId);
    Task<List<UserApplication>> ExportApplicationsPost(Company company);
    /// <summary>
    /// Both export calls return a list of applications for the given company.
    /// </summary>
    Task<List<UserApplication>> ExportApplicationsRemove(Company company);
    double? GetPlannedDays(Guid companyId, DateTime dateTime, string userId, int definitionId, int? userApplicationId = null);
    Task AcceptanceSettlements(ICollection<int> settlementIds, string acceptancePerson, ICollection<int> userRoleIds);
    Task RejectSettlements(ICollection<int> settlementIds, string acceptancePerson, ICollection<int> userRoleIds);
    Task SettlementsReadyToExport(ICollection<int> settlementIds);
    /// <summary>
    /// The times are optional beside the dates; sourceId defaults to 0 and validateDuplicates to
    /// true.
    /// </summary>
    Task<UserApplication> Create(Guid companyId, string ownerId, int definitionId, DateTime startDate, DateTime endDate, DateTime? startTime = null, DateTime? endTime = null, int sourceId = 0, bool validateDuplicates = true);

    /// <summary>
    /// The work-time and day forms take an application id to ignore; the time-range form has no
    /// such parameter.
    /// </summary>
    bool Any(int definitionId, int workTimeId, int? applicationIdToIgnore);
    bool Any(int definitionId, string ownerId, DateTime day, int? applicationIdToIgnore);
    bool Any(int definitionId, string ownerId, DateTime timeStart, DateTime timeEnd);

    Task<UserApplication> FindAsync(int id);

    void InitAcceptanceStep(UserApplication a, ApplicationBase definition, string initUserId = null);
    void InitMails(UserApplication a, ApplicationBase definition);

    void ClearCachedRoles();
    Task UploadAttachment(IFormFile file, int applicationId, Guid companyId, string requestedUserId);
    Task<UserApplicationAttachmentDownloadDto> DownloadAttachment(int id, Guid companyId);
    /// <summary>
    /// Takes a nullable id, unlike the balance check beside it.
    /// </summary>
    bool HideAttachmentFromDeputy(int? id, string requestedUserId);
    bool HideBalanceFromDeputy(int id, string requestedUserId);
    IEnumerable<PredefinedApplicationHoursDayBrief> GetPredefinedApplicationHoursDayBrief(Guid companyId);
    IEnumerable<ApplicationUser> CreationRolesFilteredUsers(Guid companyId, int applicationId, string checkedUserId, bool listingPurpose = false);
    Task<List<PublicUserApplicationImportResponse>> ImportPublicUserApplications(Guid companyId, string creatorId, List<PublicUserApplicationImportModel> events);

    /// <summary>
    /// This overload loads the user's applications itself, optionally important ones only, while
    /// the overload below works on applications the caller already has. Both return filter values
    /// for the requested columns, translated for userLanguage.
    /// </summary>
    Task<Dictionary<string, List<FilterValueDto>>> GetDistinctTranslatedColumnValues(string userId, Guid companyId, string userLanguage, List<string> columnNames, bool importantOnly = false);

    Task<Dictionary<string, List<FilterValueDto>>> GetDistinctTranslatedColumnValues(IEnumerable<UserApplicationCacheModel> applications, Guid companyId, string userLanguage, List<string> columnNames);
}
