/*
 * Defines cache models for HR items of user applications, each with its change history, acceptance
 * queue and acceptance history, plus the AutoMapper maps that fill them from domain entities.
 * ConfigureAutoMapper registers all four maps on a profile and has to run before these types are
 * mapped. GetByStructure narrows cached items to those tied to a given user, hierarchy list,
 * acceptance role or past acceptance.
 */
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Helpers;
using Domain.UserApplications;
using lanreRex.Translate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Repositories.Settlement
{
    public class SettlementHrItemCacheModel : IAcceptanceUserRolePair
    {
        public int Id { get; set; }
        public bool SettlementModule { get; set; }
        public Guid CompanyId { get; set; }
        public string DefaultValue { get; set; }
        public string Value { get; set; }
        public string Comments { get; set; }
        public string GroupName { get; set; }
        public int? GroupId { get; set; }

        public int UserApplicationId { get; set; }
        public UserApplicationHrItemStatus Status { get; set; }
        public ErpStatus ErpStatus { get; set; }
        public string UserId { get; set; }
        public string DisplayName { get; set; }
        public int? AcceptanceRoleId { get; set; }
        public string AcceptanceUserId { get; set; }
        public string AcceptanceStep { get; set; }
        public DateTime CreatedDate { get; set; }

        public DateTime Month { get; set; }
        public string UserApplicationDefinition { get; set; }
        public ErpStatus EventErpStatus { get; set; }
        
        public string EventErpError { get; set; }
        public ICollection<SettlementHrItemChangeHistoryCacheModel> ChangeHistories { get; set; }
        public ICollection<SettlementHrItemAcceptanceQueue> AcceptanceQueue { get; set; }
        public ICollection<SettlementHrItemCacheModelAcceptanceHistory> Acceptances { get; set; }

        /// <summary>
        /// The collections start empty, so a new instance has non-null lists.
        /// </summary>
        public SettlementHrItemCacheModel()
        {
            ChangeHistories = new List<SettlementHrItemChangeHistoryCacheModel>();
            AcceptanceQueue = new List<SettlementHrItemAcceptanceQueue>();
            Acceptances = new List<SettlementHrItemCacheModelAcceptanceHistory>();
        }

        public static void ConfigureAutoMapper(Mapping.MappingProfile mappingProfile)
        {
            // Related data is flattened into the model: the definition name from the application,
            // Month as the first day of the application's start month, the group name and the
            // user's display name. Other members map by matching names.
            mappingProfile.CreateMap<UserApplicationHrItem, SettlementHrItemCacheModel>().ForMember(destination => destination.UserApplicationDefinition, opt => opt.MapFrom(src => src.UserApplication.Application.Name))
                .ForMember(destination => destination.CreatedDate, opt => opt.MapFrom(src => src.CreatedDate))
                .ForMember(destination => destination.Month, opt => opt.MapFrom(src => src.UserApplication.StartDate.GetFirstDayOfMonth()))
                .ForMember(destination => destination.GroupName, opt => opt.MapFrom(src => src.Group.Name)).ForMember(destination => destination.DisplayName, opt => opt.MapFrom(src => src.User.DisplayName));

            // Change-history dates are converted with ToUnixTimestamp so they fit the model's
            // UnixTimestamp CreatedDate.
            mappingProfile
                .CreateMap<UserApplicationHrItemChangeHistory, SettlementHrItemChangeHistoryCacheModel>().ForMember(destination => destination.CreatedDate, opt => opt.MapFrom(src => (UnixTimestamp)src.CreatedDate.ToUnixTimestamp()))
                .ForMember(destination => destination.DisplayName, opt => opt.MapFrom(src => src.User.DisplayName));

            mappingProfile
                .CreateMap<UserApplicationHrItemAcceptanceQueue, SettlementHrItemAcceptanceQueue>();

            // User gets the display name from GetDisplayName and Role gets the role's name as
            // text, while UserId and RoleId keep the ids by matching names.
            mappingProfile
                .CreateMap<UserApplicationHrItemAcceptanceHistory, SettlementHrItemCacheModelAcceptanceHistory>()
                .ForMember(destination => destination.User, opt => opt.MapFrom(src => src.GetDisplayName()))
                .ForMember(destination => destination.Role, opt => opt.MapFrom(src => src.Role.Name));
        }
    }

    public class SettlementHrItemCacheModelAcceptanceHistory
    {
        public int Id { get; set; }
        public DateTime DateTime { get; set; }
        public string UserId { get; set; }
        public string User { get; set; }
        public int? RoleId { get; set; }
        public string Role { get; set; }
        public string Note { get; set; }
        public UserApplicationHrItemStatus Status { get; set; }
    }

    public static class SettlementHrItemCacheModelExtensions
    {
        public static IEnumerable<SettlementHrItemCacheModel> GetByStructure(
            this IEnumerable<SettlementHrItemCacheModel> list, string userId, ICollection<string> hierarchiesIds,
            ICollection<int> roleIds, bool canAccept)
        {
            // Because && binds tighter than ||, an item passes if it belongs to userId (when one
            // is given), if its UserId is in hierarchiesIds, if canAccept is set and its
            // acceptance role is in roleIds, or if userId appears among its acceptances. Where is
            // deferred, so the filter runs only when the result is enumerated. hierarchiesIds is
            // checked for every item not matched by the first test, so it must not be null.
            return list.Where(
                a => userId != null && a.UserId == userId
                     || hierarchiesIds.Contains(a.UserId)
                     || canAccept && a.AcceptanceRoleId.HasValue && roleIds.Contains(a.AcceptanceRoleId.Value)
                     || a.Acceptances.Any(acc => acc.UserId == userId));
        }
    }

    public class SettlementHrItemChangeHistoryCacheModel
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public UnixTimestamp CreatedDate { get; set; }
    }
}
