/*
 * Registers the application's AutoMapper maps inside one profile's constructor. It first hands the
 * profile to static configuration methods on other types, then declares inline maps between domain
 * entities and API resources or view models in both directions. Outbound maps mostly copy members
 * by name and flatten ids or related objects into strings or flags. Inbound maps mark keys,
 * passwords, Identity security fields and link collections as ignored, so those destination
 * members are not written from incoming data. Several members are filled by resolver classes, and
 * some resolvers serve more than one map.
 */
using System;
using System.Linq;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Models;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Job;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.WorkTimeSchedule;
using Application.Mapping.New;
using AutoMapper;
using Domain;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Helpers;
using Domain.Hr;
using Domain.Translations;
using Microsoft.AspNetCore.Identity;

namespace Application.Mapping;

public partial class MappingProfile : Profile
{
    /// <summary>
    /// Every map declared here belongs to this one profile. Static helpers elsewhere add their maps
    /// by receiving the profile instance, so a map defined in a helper and one defined inline share
    /// the same configuration.
    /// </summary>
    public MappingProfile()
    {
        // Passes this profile to a static method on the schedule mapper type, so that type's maps
        // are registered together with the inline ones below.
        WorkTimeScheduleMapperProfile.ConfigureAutoMapper(this);

        // Cache and DTO types here register their own maps by receiving the profile, which keeps
        // each map next to the type it serves.
        SettlementHrItemCacheModel.ConfigureAutoMapper(this);

        JobDto.ConfigureAutoMapper(this);

        UserApplicationCacheModel.ConfigureAutoMapper(this);

        // The item DTO and its update model each take the profile in turn. The read map and the
        // update map for the same items are therefore defined in their own types, not in this
        // constructor.
        UserApplicationHrItemDto.ConfigureAutoMapper(this);
        UserApplicationHrItemUpdateModel.ConfigureAutoMapper(this);

        // The notification content view model adds its maps to this profile in the same way.
        EventNotificationContentViewModel.ConfigureAutoMapper(this);

        // Patterns
        CreatePeriodPatternModelMapping.ConfigurePeriodPatternModel(this);

        // Settlement
        SettlementMappingDomain.ConfigureSettlementDomain(this);

        // Delegation
        DelegationCreateResourceMapping.ConfigureDelegationCreateResource(this);

        // Work Time
        WorkTimeMappingResource.ConfigureWorkTimeResource(this);
        // The resource mapping and the domain mapping for work time are separate helpers. Both are
        // called so that both directions of work-time conversion are present.
        WorkTimeMappingDomain.ConfigureWorkTimeDomain(this);

        // HrEventDefinition
        HrEventDefinitionMappingErpResponse.ConfigureHrEventDefinitionErpResponse(this);
        // The ERP-response map and the resource map for event definitions come from two helpers,
        // one for each source format.
        HrEventDefinitionResourceMapping.ConfigureHrEventDefinitionToHrEventDefinitionResource(this);

        // ApplicationCategory
        ApplicationCategoryResourceMapping.ConfigureApplicationCategoryResource(this);
        // As with the other feature groups, the resource map and the domain map are split across
        // two helpers and both must be called.
        ApplicationCategoryMappingDomain.ConfigureApplicationCategoryDomain(this);

        // Application
        ApplicationDomainMapper.ConfigureApplicationDomain(this);
        // Completes the helper-based registrations. Everything after this line is declared inline.
        ApplicationMappingResource.ConfigureApplicationResource(this);


        // The member lambda's parameter is named src, but it selects the destination's StartDate.
        // The model's StartDate goes through ToDateTime before it is assigned, so the two
        // StartDate members do not need to share a type. Other members are copied by name.
        CreateMap<UpdateOvertimeConfigurationModel, CompanyOvertimeConfiguration>().ForMember(
            src => src.StartDate,
            opt => opt.MapFrom(src => src.StartDate.ToDateTime()));

        // An open-generic map. This one registration covers QueryResult<T> to
        // QueryResultResource<T> for every T, and AutoMapper closes it at run time. The T values
        // inside still need their own map, such as Log to LogResource below.
        CreateMap(typeof(QueryResult<>), typeof(QueryResultResource<>));

        // Straight name-by-name copies with no custom members.
        CreateMap<HrComponentDictionaryValue, HrComponentDictionaryValueResource>();

        CreateMap<HubConnection, HubConnectionResource>();

        // CompanyId reaches the resource as the text of its ToString, whatever type it has on the
        // entity. Other members are copied by name.
        CreateMap<UserForeignId, UserForeignIdResource>()
            .ForMember(user => user.CompanyId,
                opt => opt.MapFrom(src => src.CompanyId.ToString()));


        // NormalizedName is Name upper-cased, so "Manager" becomes "MANAGER". Id and both link
        // collections are ignored, so a new role gets no key, no user memberships and no
        // permissions from this resource.
        CreateMap<ApplicationRoleCreateResource, ApplicationRole>()
            .ForMember(
                e => e.NormalizedName,
                opt => opt.MapFrom(vm => vm.Name.ToUpper()))
            .ForMember(e => e.ApplicationRoleApplicationUser, opt => opt.Ignore())
            .ForMember(e => e.Id, opt => opt.Ignore())
            .ForMember(e => e.ApplicationRolePermission, opt => opt.Ignore());

        // GetValue is called with default(ComponentValueType), the zero value of that type, and
        // not with a type read from the source. Value therefore always comes from that one
        // argument.
        CreateMap<HrComponentUserValue, HrComponentUserValueResource>()
            .ForMember(
                val => val.Value,
                opt => opt.MapFrom(vm => vm.GetValue(default(ComponentValueType))));


        // Administration
        CreateMap<ApplicationUser, AdministrationUserWithRolesResource>()
            .ForMember(
                user => user.FirstName,
                opt => opt.MapFrom(src => src.FirstName))
            .ForMember(
                user => user.LastName,
                opt => opt.MapFrom(src => src.LastName))
            .ForMember(
                user => user.HasForeignIds,
                opt => opt.MapFrom(src => src.ForeignIds.Any()))
            .ForMember(
                user => user.RolesTemp,
                opt => opt.MapFrom(src => src.ApplicationRoleApplicationUser))
            .ForMember(
                user => user.Roles,
                opt => opt.Ignore())
            .ForMember(
                user => user.AdditionalPermissions,
                opt => opt.MapFrom(src => src.AdditionalRoles))
            .ForMember(
                user => user.Disabled,
                opt => opt.Ignore())
            // Set after, not by application user properties
            .ForMember(
                user => user.CurrentCompanyId,
                opt => opt.Ignore());

        // Differs from the with-roles map above in two ways: ContactElements is ignored, and
        // CurrentCompanyId is not in the ignore list. HasForeignIds is true when the user has at
        // least one foreign id. RolesTemp receives the raw role join rows, while Roles and
        // Disabled are left at their defaults by this map.
        CreateMap<ApplicationUser, AdministrationUserContactResource>()
            .ForMember(
                user => user.ContactElements,
                opt => opt.Ignore())
            .ForMember(
                user => user.FirstName,
                opt => opt.MapFrom(src => src.FirstName))
            .ForMember(
                user => user.LastName,
                opt => opt.MapFrom(src => src.LastName))
            .ForMember(
                user => user.HasForeignIds,
                opt => opt.MapFrom(src => src.ForeignIds.Any()))
            .ForMember(
                user => user.RolesTemp,
                opt => opt.MapFrom(src => src.ApplicationRoleApplicationUser))
            .ForMember(
                user => user.Roles,
                opt => opt.Ignore())
            .ForMember(
                user => user.AdditionalPermissions,
                opt => opt.MapFrom(src => src.AdditionalRoles))
            .ForMember(
                user => user.Disabled,
                opt => opt.Ignore());

        // DisplayName comes from DisplayNameResolver. The normalized user name and email are the
        // upper-cased inputs, so "user.one" becomes "USER.ONE". Identity bookkeeping (lockout,
        // stamps, password hash, confirmations) and the role and company links are ignored, so
        // mapping onto a loaded user keeps them. Blocked and PhoneNumber are not in this ignore
        // list.
        CreateMap<AdministrationUserContactResource, ApplicationUser>()
            .ForMember(
                e => e.DisplayName,
                opt => opt.MapFrom<DisplayNameResolver>())
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.NormalizedUserName,
                opt => opt.MapFrom(vm => vm.UserName.ToUpper()))
            .ForMember(
                e => e.NormalizedEmail,
                opt => opt.MapFrom(vm => vm.Email.ToUpper()))
            .ForMember(
                e => e.AccessFailedCount,
                opt => opt.Ignore())
            .ForMember(
                e => e.ConcurrencyStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.PhoneNumberConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.TwoFactorEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnd,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.AccessFailedCount,
                opt => opt.Ignore())
            .ForMember(
                e => e.EmailConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.PasswordHash,
                opt => opt.Ignore())
            .ForMember(
                e => e.SecurityStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationRoleApplicationUser,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationUserCompany,
                opt => opt.Ignore());



        // Komponenty


        CreateMap<HrComponentModelResource, HrComponentModel>()
            .ForMember(
                c => c.Id,
                opt => opt.Ignore());


        // The import's Id becomes the model's ElementId, and its ComponentType becomes ValueType.
        // The model's own Id is ignored, so an import id is never taken as the component's key.
        CreateMap<HrComponentImport, HrComponentModel>()
            .ForMember(
                c => c.ValueType,
                opt => opt.MapFrom(src => src.ComponentType))
            .ForMember(
                c => c.ElementId,
                opt => opt.MapFrom(src => src.Id))
            .ForMember(
                c => c.Id,
                opt => opt.Ignore());


        // An update cannot move a component to another company, element, dictionary or type.
        // Rating descriptions, contacts and attributes are ignored and have to be changed outside
        // this map; roles come from RoleIds.
        CreateMap<UpdateHrComponentViewModel, HrComponentModel>()
            .ForMember(
                c => c.RatingDescriptions,
                opt => opt.Ignore())
            .ForMember(
                c => c.Type,
                opt => opt.Ignore())
            .ForMember(
                c => c.HrComponentContactUsers,
                opt => opt.Ignore())
            .ForMember(
                c => c.HrComponentContact,
                opt => opt.Ignore())
            .ForMember(
                c => c.ElementId,
                opt => opt.Ignore())
            .ForMember(
                c => c.DictionaryId,
                opt => opt.Ignore())
            .ForMember(
                c => c.CompanyId,
                opt => opt.Ignore())
            .ForMember(
                c => c.Company,
                opt => opt.Ignore())
            .ForMember(
                c => c.Roles,
                opt => opt.MapFrom(c => c.RoleIds.Select(r => new ApplicationRoleHrComponentModel(r.Id, r.ParentId ?? 0, r.Source))))
            .ForMember(
                c => c.Attributes,
                opt => opt.Ignore())
            .ForMember(
                c => c.Id,
                opt => opt.Ignore());


        // Company, CompanyId and the contact collection are ignored on the way in. A group mapped
        // from a resource therefore keeps the owner and contacts it already has, or has none if it
        // is new.
        CreateMap<HrComponentContactGroupResource, HrComponentContactGroup>()
            .ForMember(
                c => c.Company,
                opt => opt.Ignore())
            .ForMember(
                c => c.CompanyId,
                opt => opt.Ignore())
            .ForMember(
                c => c.HrComponentContacts,
                opt => opt.Ignore());

        // Outbound, only FromLanguage is left unset. All other members are copied by name.
        CreateMap<HrComponentContactGroup, HrComponentContactGroupResource>()
            .ForMember(
                c => c.FromLanguage,
                opt => opt.Ignore());

        // SortIndex is -1 when the component has no contact entry, and the entry's Order
        // otherwise. Selected is true only when a contact entry exists. The user-application id
        // is the contact entry's, or null when there is none.
        CreateMap<HrComponentModel, HrComponentModelResource>()
            .ForMember(
                x => x.HrComponentContactUserApplicationId,
                opt => opt.MapFrom(src => src.HrComponentContact != null
                    ? src.HrComponentContact.UserApplicationId
                    : default))
            .ForMember(
                c => c.Attributes,
                opt => opt.Ignore())
            .ForMember(
                c => c.RoleIds,
                opt => opt.MapFrom<HrComponentModelResourceResolvers.HrComponentRoleIdsResolver>())
            .ForMember(
                c => c.RatingDescription,
                opt => opt.MapFrom<HrComponentModelResourceResolvers.HrComponentRatingDescriptionsResolver>())
            .ForMember(
                c => c.FromLanguage,
                opt => opt.Ignore())
            .ForMember(
                c => c.GroupId,
                opt => opt.MapFrom<HrComponentModelResourceResolvers.HrComponentContactGroupIdResolver>())
            .ForMember(
                c => c.ParentId,
                opt => opt.Ignore())
            .ForMember(
                c => c.ParentName,
                opt => opt.Ignore())
            .ForMember(
                c => c.SortIndex,
                opt => opt.MapFrom(src => src.HrComponentContact == null ? -1 : src.HrComponentContact.Order)) // -1 for unordered HrComponents
            .ForMember(
                c => c.IsVirtual,
                opt => opt.Condition(x => x is HrComponentVirtualModel))
            .ForMember(
                c => c.Selected,
                opt => opt.MapFrom(src => src.HrComponentContact != null));


        // The resource's GroupId carries the parent group's id, not the group's own id. The
        // GroupResource to Group map below maps it back into ParentGroupId, so the two maps stay
        // symmetric.
        CreateMap<Group, GroupResource>()
            .ForMember(
                group => group.GroupId,
                opt => opt.MapFrom(src => src.ParentGroupId));


        // The license owner, the active flag and the Id are not read from the XML. They stay at
        // their defaults for whoever fills them next.
        CreateMap<LicenseXml, LicenseResource>()
            .ForMember(
                licence => licence.ApplicationUser,
                opt => opt.Ignore())
            .ForMember(
                licence => licence.IsActive,
                opt => opt.Ignore())
            .ForMember(
                licence => licence.Id,
                opt => opt.Ignore());


        // ValidatedGroupId is left at its default. Every other member is copied by name.
        CreateMap<ApplicationUserGroup, ApplicationUserGroupResource>()
            .ForMember(
                c => c.ValidatedGroupId,
                opt => opt.Ignore());


        // UserName is left unset on the minimal view. The remaining members are copied by name.
        CreateMap<ApplicationUser, ApplicationUserMinimalViewModel>()
            .ForMember(
                dest => dest.UserName,
                opt => opt.Ignore());


        // CompanyId is turned into its string form. DisplayName goes through the same
        // DisplayNameResolver that the user maps use, so log entries and users show names built
        // the same way.
        CreateMap<Log, LogResource>()
            .ForMember(
                c => c.CompanyId,
                opt => opt.MapFrom(src => src.CompanyId.ToString()))
            .ForMember(
                c => c.DisplayName,
                opt => opt.MapFrom<DisplayNameResolver>());


        // The three password members, contact components, licenses and source language are not
        // filled by this map. UserIds comes from CompanyResourceUserIdsResolver, and Id is sent as
        // a string.
        CreateMap<Company, CompanyResource>()
            .ForMember(c => c.Password, opt => opt.Ignore())
            .ForMember(c => c.PasswordErp, opt => opt.Ignore())
            .ForMember(c => c.ServicePassword, opt => opt.Ignore())
            .ForMember(c => c.ContactHrComponentModelResources, opt => opt.Ignore())
            .ForMember(c => c.Licenses, opt => opt.Ignore())
            .ForMember(c => c.SourceLanguage, opt => opt.Ignore())
            .ForMember(c => c.UserIds, opt => opt.MapFrom<CompanyResourceUserIdsResolver>())
            .ForMember(c => c.Id,
                opt => opt.MapFrom(c => c.Id.ToString()));


        // RoleIds is computed by a dedicated resolver. All other members are copied by name.
        CreateMap<AttachmentDefinition, AttachmentDefinitionResource>()
            .ForMember(
                c => c.RoleIds,
                opt => opt.MapFrom<AttachmentDefinitionResourceRoleIdsResolver>());


        // Three plain maps. Only OrderedPermission needs a custom member, where CompanyId is
        // turned into a string.
        CreateMap<AdditionalUserPermission, AdditionalUserPermissionResource>();
        CreateMap<IdentityRole, IdentityRoleResource>();
        CreateMap<OrderedPermission, OrderedPermissionResource>()
            .ForMember(
                c => c.CompanyId,
                opt => opt.MapFrom(src => src.CompanyId.ToString()));


        // ForceChangePassword mirrors PasswordWasReset. Roles is filled from the user's role join
        // rows, and converting each row needs a map from ApplicationRoleApplicationUser, such as
        // the one to ApplicationRoleResource below.
        CreateMap<ApplicationUser, ApplicationUserResource>()
            .ForMember(
                user => user.FirstName,
                opt => opt.MapFrom(src => src.FirstName))
            .ForMember(
                user => user.LastName,
                opt => opt.MapFrom(src => src.LastName))
            .ForMember(
                c => c.ForceChangePassword,
                opt => opt.MapFrom(src => src.PasswordWasReset))
            .ForMember(
                c => c.Roles,
                opt => opt.MapFrom(src => src.ApplicationRoleApplicationUser));


        // A straight name-by-name copy.
        CreateMap<ApplicationUserCompany, ApplicationUserCompanyResource>();

        // Flattens the related IdentityRole, so the resource's Name and Id are the role's Name and
        // Id and not those of the permission row.
        CreateMap<ApplicationRolePermission, IdentityRoleResource>()
            .ForMember(
                c => c.Name,
                opt => opt.MapFrom(vm => vm.IdentityRole.Name))
            .ForMember(
                c => c.Id,
                opt => opt.MapFrom(vm => vm.IdentityRole.Id));


        // A user-role join row becomes a role resource. Id and CompanyId are taken from the linked
        // ApplicationRole, with CompanyId turned into a string, and the other members are copied
        // by name.
        CreateMap<ApplicationRoleApplicationUser, ApplicationRoleResource>()
            .ForMember(
                c => c.Id,
                opt => opt.MapFrom(src => src.ApplicationRole.Id))
            .ForMember(
                c => c.CompanyId,
                opt => opt.MapFrom(src => src.ApplicationRole.CompanyId.ToString()));

        // A straight name-by-name copy.
        CreateMap<PasswordConfig, PasswordConfigResource>();

        // HasUsers is true when the role has at least one user link. Permissions comes from
        // ApplicationRoleApplicationUserResolver, which the reverse map below also uses, so
        // changing that resolver affects both directions.
        CreateMap<ApplicationRole, ApplicationRoleResource>()
            .ForMember(
                c => c.Language,
                opt => opt.Ignore())
            .ForMember(
                c => c.HasUsers,
                opt => opt.MapFrom(vm => vm.ApplicationRoleApplicationUser.Any()))
            .ForMember(
                c => c.Permissions,
                opt => opt.MapFrom<ApplicationRoleApplicationUserResolver>());

        // Outbound, only FromLanguage is left unset.
        CreateMap<Translation, TranslationResource>()
            .ForMember(
                e => e.FromLanguage,
                opt => opt.Ignore());


        // License is built from the XML purely by matching names.
        CreateMap<LicenseXml, License>();
        // NormalizedKey is Key upper-cased, so "Menu.Title" becomes "MENU.TITLE". Id is ignored,
        // so an incoming translation never sets the key of the stored row.
        CreateMap<TranslationResource, Translation>()
            .ForMember(
                c => c.NormalizedKey,
                opt => opt.MapFrom(src => src.Key.ToUpper()))
            .ForMember(
                e => e.Id,
                opt => opt.Ignore());


        // Id is ignored, so mapping a resource onto a stored config keeps that config's key.
        CreateMap<PasswordConfigResource, PasswordConfig>()
            .ForMember(
                e => e.Id,
                opt => opt.Ignore());


        // Id, Users, ParentGroupId and Name are all ignored. A synchronization record never
        // changes a group's key, name, parent or members and only copies the other same-named
        // members.
        CreateMap<SynchronizationGroup, Group>()
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.Users,
                opt => opt.Ignore())
            .ForMember(
                e => e.ParentGroupId,
                opt => opt.Ignore())
            .ForMember(
                e => e.Name,
                opt => opt.Ignore());

        // GroupId goes back into ParentGroupId, mirroring Group to GroupResource. The foreign ids,
        // the key and the users are ignored, so edits sent as a resource do not change a group's
        // external identity or membership.
        CreateMap<GroupResource, Group>()
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.ForeignId,
                opt => opt.Ignore())
            .ForMember(
                e => e.ForeignIdGuid,
                opt => opt.Ignore())
            .ForMember(
                e => e.ParentGroupId,
                opt => opt.MapFrom(src => src.GroupId))
            .ForMember(
                e => e.Users,
                opt => opt.Ignore());


        // NormalizedName is Name upper-cased, as in the create-resource role map.
        // ApplicationRolePermission is built by the same resolver class that fills Permissions on
        // the outbound role map.
        CreateMap<ApplicationRoleResource, ApplicationRole>()
            .ForMember(
                e => e.NormalizedName,
                opt => opt.MapFrom(vm => vm.Name.ToUpper()))
            .ForMember(
                e => e.ApplicationRoleApplicationUser,
                opt => opt.Ignore())
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationRolePermission,
                opt => opt.MapFrom<ApplicationRoleApplicationUserResolver>());

        // The key, the Stanowisko ids, ViewVersion, user links, the three password members, the
        // contact display settings, licenses and ImportStatus are all ignored. Mapping a resource
        // onto a stored company keeps those values, and a new company gets defaults for them.
        CreateMap<CompanyResource, Company>()
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.StanowiskoId,
                opt => opt.Ignore())
            .ForMember(
                e => e.StanowiskoParentId,
                opt => opt.Ignore())
            .ForMember(
                e => e.ViewVersion,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationUserCompany,
                opt => opt.Ignore())
            .ForMember(
                e => e.Password,
                opt => opt.Ignore())
            .ForMember(
                e => e.ErpPassword,
                opt => opt.Ignore())
            .ForMember(
                e => e.ServiceHashPassword,
                opt => opt.Ignore())
            .ForMember(
                e => e.ContactHrElementsCaptionFromPrint, opt => opt.Ignore())
            .ForMember(
                e => e.ContactHrElementsByGroup, opt => opt.Ignore())
            .ForMember(
                e => e.ContactShowPhoto, opt => opt.Ignore())
            .ForMember(
                e => e.Licenses,
                opt => opt.Ignore())
            .ForMember(
                e => e.ImportStatus,
                opt => opt.Ignore());


        // Same shape as the contact-resource map, but Blocked is ignored as well. Saving a user
        // from this resource therefore leaves the blocked state as it was.
        CreateMap<AdministrationUserWithRolesResource, ApplicationUser>()
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.DisplayName,
                opt => opt.MapFrom<DisplayNameResolver>())
            .ForMember(
                e => e.NormalizedUserName,
                opt => opt.MapFrom(vm => vm.UserName.ToUpper()))
            .ForMember(
                e => e.NormalizedEmail,
                opt => opt.MapFrom(vm => vm.Email.ToUpper()))
            .ForMember(
                e => e.AccessFailedCount,
                opt => opt.Ignore())
            .ForMember(
                e => e.ConcurrencyStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.PhoneNumberConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.TwoFactorEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnd,
                opt => opt.Ignore())
            .ForMember(
                e => e.Blocked,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.AccessFailedCount,
                opt => opt.Ignore())
            .ForMember(
                e => e.EmailConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.PasswordHash,
                opt => opt.Ignore())
            .ForMember(
                e => e.SecurityStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationRoleApplicationUser,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationUserCompany,
                opt => opt.Ignore());

        // For synchronized users, PhoneNumber and Blocked are also ignored, along with the
        // Identity fields, key and links. A sync pass keeps the locally held phone number and
        // blocked state.
        CreateMap<SynchronizationUser, ApplicationUser>()
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.DisplayName,
                opt => opt.MapFrom<DisplayNameResolver>())
            .ForMember(
                e => e.NormalizedUserName,
                opt => opt.MapFrom(vm => vm.UserName.ToUpper()))
            .ForMember(
                e => e.NormalizedEmail,
                opt => opt.MapFrom(vm => vm.Email.ToUpper()))
            .ForMember(
                e => e.AccessFailedCount,
                opt => opt.Ignore())
            .ForMember(
                e => e.PhoneNumber,
                opt => opt.Ignore())
            .ForMember(
                e => e.ConcurrencyStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.PhoneNumberConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.TwoFactorEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnd,
                opt => opt.Ignore())
            .ForMember(
                e => e.Blocked,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.AccessFailedCount,
                opt => opt.Ignore())
            .ForMember(
                e => e.EmailConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.PasswordHash,
                opt => opt.Ignore())
            .ForMember(
                e => e.SecurityStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationRoleApplicationUser,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationUserCompany,
                opt => opt.Ignore());


        // A new user's key, Identity fields, Blocked and links are left to their defaults.
        // PasswordHash is never set from the incoming resource. DisplayName and the normalized
        // names are derived as in the other inbound user maps.
        CreateMap<CreateApplicationUserResource, ApplicationUser>()
            .ForMember(
                e => e.Id,
                opt => opt.Ignore())
            .ForMember(
                e => e.DisplayName,
                opt => opt.MapFrom<DisplayNameResolver>())
            .ForMember(
                e => e.NormalizedUserName,
                opt => opt.MapFrom(vm => vm.UserName.ToUpper()))
            .ForMember(
                e => e.NormalizedEmail,
                opt => opt.MapFrom(vm => vm.Email.ToUpper()))
            .ForMember(
                e => e.AccessFailedCount,
                opt => opt.Ignore())
            .ForMember(
                e => e.ConcurrencyStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.PhoneNumberConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.TwoFactorEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnd,
                opt => opt.Ignore())
            .ForMember(
                e => e.LockoutEnabled,
                opt => opt.Ignore())
            .ForMember(
                e => e.EmailConfirmed,
                opt => opt.Ignore())
            .ForMember(
                e => e.PasswordHash,
                opt => opt.Ignore())
            .ForMember(
                e => e.Blocked,
                opt => opt.Ignore())
            .ForMember(
                e => e.SecurityStamp,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationRoleApplicationUser,
                opt => opt.Ignore())
            .ForMember(
                e => e.ApplicationUserCompany,
                opt => opt.Ignore());

        // Moved here from MappingProfile.EarlierApplicationMaps.cs, whose other maps repeat this profile.
        CreateMap<ApplicationUser, AdministrationUserResource>();

        // The same create resource also maps, purely by name, into the user-to-company link.
        CreateMap<CreateApplicationUserResource, ApplicationUserCompany>();

        // A straight name-by-name copy.
        CreateMap<ApplicationPrintResource, ApplicationPrint>();
    }
}
