/*
 * Repository contract for ApplicationUser covering lookups by id, login, email and name, and by
 * external identity ids, together with user counts and a user cache that can be reloaded, read by
 * login and updated per user. It also manages work schemes: create, update, delete, bulk update
 * over user ids, and read by id or by company, user and date. It derives billing periods from a
 * scheme and supplies the default work time type, the photo uri and invitation sent marking.
 */
using Application.Controllers.ViewModels;
using Application.Core.Models.Dto;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.ToRemove;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface IApplicationUserRepository
    {
        Task<ApplicationUser> FindByIdAsync(string id, bool includeRelations = true);
        /// <summary>
        /// The user with its company role links loaded.
        /// </summary>
        Task<ApplicationUser> FindByIdWithRolesAsync(string id);
        void Update(ApplicationUser user);
        /// <summary>
        /// Every parameter is optional: companyId and ids default to null, the token to none, and
        /// asNoTracking to false.
        /// </summary>
        Task<List<ApplicationUser>> GetAllAsync(Guid? companyId = null, List<string> ids = null, CancellationToken token = default, bool asNoTracking = false);
        Task<ApplicationUser> FindImportUser();
        Task<ApplicationUser> FindByLoginAsync(string login);
        Task<ApplicationUser> FindByFacebookIdAsync(string facebookId);
        void RemoveAdditionalPermission(AdditionalUserPermission additionalUserPermission);
        int GetCountOfActiveUsers(string companyId);
        int FindUsersCount(string email, string firstName, string lastName);
        int FindUsersCount(string email);
        Task<ApplicationUser> Find(string email, string firstName, string lastName);
        Task<ApplicationUser> Find(string email);
        Task<ApplicationUser> FindByGoogleIdAsync(string googleId);
        Task<ApplicationUser> FindByAdUserAsync(string adUser);
        Task<int> FindByAdUsersCountAsync(string adUser);
        /// <summary>
        /// These cache members are synchronous, unlike most lookups here; one reads a user by login
        /// from the cache and one puts a single user into it.
        /// </summary>
        void ReloadCacheUsers();
        ApplicationUser FindByLoginFromCache(string login);
        void UpdateCacheUser(ApplicationUser domainUser);
        Task<int> CreateWorkScheme(Guid companyId, string createdBy, string userId, WorkSchemeDto dto);
        Task UpdateWorkScheme(int id, string userId, WorkSchemeDto dto, string updatedByUserId);
        Task DeleteWorkScheme(Guid companyId, int id, string userId);
        Task UpdateWorkSchemeRange(Guid companyId, string createdByUserId, List<string> userIds, WorkSchemeDto dto);
        Task<WorkSchemeDto> GetWorkScheme(int id);
        /// <summary>
        /// Synchronous overload of GetWorkScheme that selects by company, user and a DateOnly
        /// instead of by scheme id.
        /// </summary>
        WorkSchemeDto GetWorkScheme(Guid companyId, string userId, DateOnly dateToFetch);
        (DateOnly DateFrom, DateOnly DateTo)? CalculateBillingPeriodDates(Guid companyId, string userId, DateOnly date);
        (DateOnly DateFrom, DateOnly DateTo)? CalculateBillingPeriodDates(WorkSchemeDto workScheme, DateOnly date);
        /// <summary>
        /// Returns a sequence of DateFrom and DateTo pairs for the user over a range, whereas the
        /// CalculateBillingPeriodDates overloads return one nullable pair.
        /// </summary>
        IEnumerable<(DateOnly DateFrom, DateOnly DateTo)> CalculateUserBillingPeriods(Guid companyId, string userId, DateOnly dateFrom, DateOnly dateTo);
        List<WorkSchemeListDto> GetWorkSchemeList(Guid companyId, string userId);
        Task<WorkSchemeDetails> GetUserWorkSchemeInformation(Guid companyId, string userId, DateTime dateToFetch);
        /// <summary>
        /// Batch form of GetUserWorkSchemeInformation: it returns a dictionary keyed by user id
        /// string, with one date shared by all users.
        /// </summary>
        Task<Dictionary<string, WorkSchemeDetails>> GetUsersWorkSchemeInformation(Guid companyId, List<string> userIds, DateTime dateToFetch);
        Task<WorkTimeType> GetDefaultWorkTimeTypeAsync(Guid companyId, string userId, string permissionUserId = null);
        Uri GetUserPhotoUri(string userId);
        /// <summary>
        /// Takes a single timestamp and a set of user ids, and returns a Domain.Common Result.
        /// </summary>
        Task<Result> MarkInvitationSent(DateTime time, IEnumerable<string> userIds);
    }
}
