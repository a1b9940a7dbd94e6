/*
 * Declares the AutoMapper maps between administration resources, view models and synchronization
 * models and the user, role, company, group, HR component, licence and log entities. Every map is
 * registered in one constructor, and ConcatInMaps is its only helper. Members not listed in a map
 * are copied by matching names. Many expressions read navigations such as Company, Manager, Group
 * or ApplicationRole, so those must be loaded on the source or the mapped values come out empty or
 * wrong. Several targets here are also produced by the Mapperly mappers, and a caller gets
 * whichever mapping it invokes.
 */
using Application.Controllers.Resources;
using Application.Core.Repositories.Overtimes;
using AutoMapper;
using Domain;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Hr;
using Domain.Translations;
using Domain.ToRemove;
using System.Collections.Generic;
using System.Linq;
using Application.Controllers.ViewModels;
using System;

namespace Application.Mapping;

/// <summary>
/// Holds no state of its own; the maps exist once the profile is added to a mapper configuration.
/// </summary>
public class MappingProfile : Profile
{
    /// <summary>
    /// The order of the CreateMap calls does not matter, but each source and target pair should be
    /// declared once here. A second declaration of a pair would replace or clash with the first
    /// one.
    /// </summary>
    public MappingProfile()
    {
        CreateMap<UpdateOvertimeConfigurationModel, CompanyOvertimeConfiguration>()
            .ForMember(s => s.EffectiveFrom, m =>
            {
                // Only the calendar day is kept. For example, 2024-03-05 14:30 becomes 2024-03-05
                // 00:00, so the configuration takes effect from the start of that day. A missing
                // value stays null.
                m.MapFrom(s => s.EffectiveFrom.HasValue ? s.EffectiveFrom.Value.Date : (DateTime?)null);
            });

        // CompanyName is read through the Company navigation. The other members of the foreign id
        // are copied by name.
        CreateMap<UserForeignId, UserForeignIdResource>()
            .ForMember(s => s.CompanyName, m => m.MapFrom(s => s.Company.Name));

        // The resource's user links fill ApplicationRoles and its permission entries fill
        // Permissions. Each element is converted by the map configured for its type.
        CreateMap<ApplicationRoleCreateResource, ApplicationRole>()
            .ForMember(s => s.ApplicationRoles, m => m.MapFrom(s => s.ApplicationRoleApplicationUsers))
            .ForMember(s => s.Permissions, m => m.MapFrom(s => s.ApplicationRolePermissions));

        // The value's user name is the user's FullName, not the first and last name joined here.
        CreateMap<HrComponentUserValue, HrComponentUserValueResource>().ForMember(s => s.ApplicationUserName, m => m.MapFrom(s => s.ApplicationUser.FullName));
        // DepartmentName needs exactly one open company link, but CompanyName and CompanyId take
        // the first open link, in collection order. IsDeleted is true when any role link, active
        // or not, points at DefaultApplicationRoles.Ex. ApplicationRoleResource keeps only active
        // links. Active requires both the directory flag and the user flag. The manager ids are
        // read from the Manager and ManagerContract navigations only when the matching foreign key
        // is set.
        CreateMap<ApplicationUser, AdministrationUserWithRolesResource>().ForMember(s => s.DepartmentName, m =>
            {
                // When ApplicationUserCompanies is null the member is skipped entirely, so
                // DepartmentName keeps the destination's current value.
                m.PreCondition(s => s.ApplicationUserCompanies != null);
                // Single throws when the user has no open company link (EndDate == null) or more
                // than one. The precondition only covers a null collection, not zero or several
                // matches.
                m.MapFrom(s => s.ApplicationUserCompanies.Single(k => k.EndDate == null).Department.FullPath);
            })
            .ForMember(x => x.IsDeleted, m => m.MapFrom(x => x.ApplicationRoleApplicationUsers.Any(s => s.ApplicationRoleId == DefaultApplicationRoles.Ex)))
            .ForMember(s => s.CompanyName, m => m.MapFrom(s => s.ApplicationUserCompanies.FirstOrDefault(k => k.EndDate == null).Company.Name))
            .ForMember(s => s.ApplicationRoleResource, m => m.MapFrom(s => s.ApplicationRoleApplicationUsers.Where(x => x.IsActive).Select(k => k.ApplicationRole).ToList()))
            .ForMember(s => s.CompanyId, m => m.MapFrom(s => s.ApplicationUserCompanies.FirstOrDefault(k => k.EndDate == null).CompanyId))
            .ForMember(s => s.ManagerId, m => m.MapFrom(s => s.ManagerId == null ? (int?)null : s.Manager.Id))
            .ForMember(s => s.Active, m => m.MapFrom(x => x.ActiveDirectoryEnabled && x.UserEnabled))
            .ForMember(x => x.ManagerContractId, z => z.MapFrom(s => s.ManagerContractId == null ? (int?)null : s.ManagerContract.Id))
            .ForMember(s => s.Permissions, m => m.MapFrom(s => s.AdditionalUserPermissions));

        // Builds the contact resource with the same company, role, manager and Active rules as the
        // roles resource. It adds the name attribute values and GroupIds. Each group id is read
        // from the Group navigation and wrapped in Key<int>, so group links without a loaded Group
        // give no usable id.
        CreateMap<ApplicationUser, AdministrationUserContactResource>()
            .ForMember(s => s.NameAndSurnameAttributeValues, m => m.MapFrom(s => s.UserStringAttributes))
            .ForMember(s => s.DepartmentName, m =>
            {
                m.PreCondition(s => s.ApplicationUserCompanies != null);
                // Same rule as the roles resource: exactly one open company link is required,
                // otherwise Single throws.
                m.MapFrom(s => s.ApplicationUserCompanies.Single(k => k.EndDate == null).Department.FullPath);
            })
            .ForMember(s => s.CompanyName, m => m.MapFrom(s => s.ApplicationUserCompanies.FirstOrDefault(k => k.EndDate == null).Company.Name))
            .ForMember(s => s.ApplicationRoleResource, m => m.MapFrom(s => s.ApplicationRoleApplicationUsers.Where(x => x.IsActive).Select(k => k.ApplicationRole).ToList()))
            .ForMember(s => s.CompanyId, m => m.MapFrom(s => s.ApplicationUserCompanies.FirstOrDefault(k => k.EndDate == null).CompanyId))
            .ForMember(s => s.ManagerId, m => m.MapFrom(s => s.ManagerId == null ? (int?)null : s.Manager.Id))
            .ForMember(s => s.Active, m => m.MapFrom(x => x.ActiveDirectoryEnabled && x.UserEnabled))
            .ForMember(x => x.ManagerContractId, z => z.MapFrom(s => s.ManagerContractId == null ? (int?)null : s.ManagerContract.Id))
            .ForMember(s => s.GroupIds, z => z.MapFrom(s => s.ApplicationUserGroups.Select(x => new Key<int>(x.Group.Id))))
            .ForMember(s => s.Permissions, m => m.MapFrom(s => s.AdditionalUserPermissions))
            .ForMember(s => s.IsDeleted, m => m.MapFrom(s => s.ApplicationRoleApplicationUsers.Any(x => x.ApplicationRoleId == DefaultApplicationRoles.Ex)));

        // The single CompanyId feeds the whole ApplicationUserCompanies collection, and
        // ApplicationRoleIds feeds the role links. Both rely on the maps AutoMapper has from those
        // id types to the link entities. Id and the timestamps are not listed, so they are copied
        // by name if the resource has them.
        CreateMap<AdministrationUserContactResource, ApplicationUser>()
            .ForMember(s => s.FirstName, m => m.MapFrom(s => s.FirstName)).
            ForMember(s => s.LastName, m => m.MapFrom(s => s.LastName)).
            ForMember(s => s.PhoneNumber, m => m.MapFrom(s => s.PhoneNumber)).
             ForMember(s => s.HasShowPhoneNumber, m => m.MapFrom(s => s.HasShowPhoneNumber)).
            ForMember(s => s.StartDate, m =>
            {
                // Without the precondition, a null StartDate would make .Value throw. With it, the
                // destination keeps whatever StartDate it already had.
                m.PreCondition(s => s.StartDate != null);
                m.MapFrom(s => s.StartDate.Value);
            })
            .ForMember(s => s.EndDate, m =>
            {
                // As with StartDate, a null EndDate leaves the existing value untouched, so this
                // map cannot clear an end date.
                m.PreCondition(s => s.EndDate != null);
                m.MapFrom(s => s.EndDate.Value);
            })
            .ForMember(s => s.IdInCompany, m => m.MapFrom(s => s.IdInCompany))
            .ForMember(x => x.ReceiveEmails, z => z.MapFrom(s => s.ReceiveEmails))
            .ForMember(s => s.ManagerId, m => m.MapFrom(s => s.ManagerId))
            .ForMember(s => s.HasShowPhoneNumber, m => m.MapFrom(s => s.HasShowPhoneNumber))
            .ForMember(s => s.ApplicationRoleApplicationUsers, m => m.MapFrom(s => s.ApplicationRoleIds))
            .ForMember(s => s.ApplicationUserCompanies, m => m.MapFrom(s => s.CompanyId));


        // The component type is parsed from HrComponentTypeId. Id, the owning user,
        // PercentageValue and LastModifiedDate are ignored, so a request cannot set them through
        // this map.
        CreateMap<HrComponentModelResource, HrComponentModel>()
             .ForMember(s => s.HrComponentType, m => m.MapFrom(u => HrComponentType.Parse(u.HrComponentTypeId)))
             .ForMember(s => s.PercentageValue, m => m.Ignore())
            .ForMember(s => s.ApplicationUserId, m => m.Ignore())
            .ForMember(s => s.ApplicationUser, m => m.Ignore())
            .ForMember(s => s.LastModifiedDate, m => m.Ignore())
            .ForMember(s => s.Id, m => m.Ignore());
        // An imported row's ComponentType becomes ValueType, and ParentId is copied as is, with a
        // missing value staying null. Identity, owner and modification date are left to the
        // caller.
        CreateMap<HrComponentImport, HrComponentModel>()
            .ForMember(s => s.ValueType, m => m.MapFrom(u => u.ComponentType))
            .ForMember(s => s.ParentId, m => m.MapFrom(s => s.ParentId.HasValue ? s.ParentId : (int?)null))
            .ForMember(s => s.PercentageValue, m => m.Ignore())
            .ForMember(s => s.ApplicationUserId, m => m.Ignore())
            .ForMember(s => s.ApplicationUser, m => m.Ignore())
            .ForMember(s => s.LastModifiedDate, m => m.Ignore())
            .ForMember(s => s.Id, m => m.Ignore());
        // The relations, type, parent, percentage, ValidTo, company and owning user are all
        // ignored. An update therefore changes only the remaining members that the view model
        // carries by name.
        CreateMap<UpdateHrComponentViewModel, HrComponentModel>()
            .ForMember(s => s.HealthStatus, m => m.Ignore())
            .ForMember(s => s.HrComponentModelRoles, m => m.Ignore())
            .ForMember(s => s.HrComponentRatingDescriptions, m => m.Ignore())
            .ForMember(s => s.HrComponentUsers, m => m.Ignore())
            .ForMember(s => s.HrComponentContact, m => m.Ignore())
            .ForMember(s => s.LastModifiedDate, m => m.Ignore())
            .ForMember(s => s.Id, m => m.Ignore())
            .ForMember(s => s.HrComponentRatingDescriptions, m => m.Ignore())
            .ForMember(s => s.HrComponentType, m => m.Ignore())
            .ForMember(s => s.HrComponentUsers, m => m.Ignore())
            .ForMember(s => s.HrComponentContact, m => m.Ignore())
            .ForMember(s => s.ParentId, m => m.Ignore())
            .ForMember(m => m.Percentage, m => m.Ignore())
            .ForMember(s => s.ApplicationUserId, m => m.Ignore())
            .ForMember(s => s.ApplicationUser, m => m.Ignore())
            .ForMember(s => s.ValidTo, m => m.Ignore())
            .ForMember(s => s.HrAttributeToElements, m => m.Ignore())
            .ForMember(s => s.CompanyId, m => m.Ignore())
            .ForMember(s => s.Company, m => m.Ignore())
            .ForMember(s => s.HrComponentModelRoles, m => m.Ignore())
            .ForMember(s => s.ApplicationRoleHrComponentModels, m => m.Ignore());

        // Contacts are mapped element by element into the group's HrComponentContacts collection.
        CreateMap<HrComponentContactGroupResource, HrComponentContactGroup>()
            .ForMember(s => s.HrComponentContacts, m => m.MapFrom(s => s.HrComponentContacts));
        // ResponsiblePerson joins all contact values with "; ", for example two contacts "a" and
        // "b" give "a; b". A group without contacts gives an empty string.
        CreateMap<HrComponentContactGroup, HrComponentContactGroupResource>()
            .ForMember(s => s.ResponsiblePerson, m => m.MapFrom(s => string.Join("; ", s.HrComponentContacts.Select(k => k.ContactValue))));

        // ChildrenIds lists only the direct children. AllChildrenIdsForSelectedGroup is built by
        // calling ConcatInMaps on each direct child, so GroupChildren must be loaded at every
        // level of the tree.
        CreateMap<Domain.Group, Application.Controllers.Resources.GroupResource>()
              .ForMember(s => s.ChildrenIds, m => m.MapFrom(s => s.GroupChildren.Select(k => k.Id)))
              .ForMember(s => s.AllChildrenIdsForSelectedGroup, m => m.MapFrom(s => s.GroupChildren.SelectMany(k => ConcatInMaps(k)).Select(k => k.Id)))
              .ForMember(s => s.Active, m => m.MapFrom(s => s.IsActive));
        // Products, Pricings and LicenseProducts are left empty by this map. IsChanged always
        // starts as false, and IsNew is true only when the licence Id is 0.
        CreateMap<LicenseXml, LicenseResource>()
            .ForMember(s => s.User, m => m.MapFrom(s => s.User))
            .ForMember(s => s.Products, m => m.Ignore())
            .ForMember(s => s.Pricings, m => m.Ignore())
            .ForMember(s => s.LicenseProducts, m => m.Ignore())
            .ForMember(s => s.IsChanged, m => m.MapFrom(s => false))
            .ForMember(s => s.IsNew, m => m.MapFrom(s => s.Id == 0));

        // The resource Id is the group's id, not an id of the user and group link.
        CreateMap<ApplicationUserGroup, ApplicationUserGroupResource>().ForMember(s => s.Id, m => m.MapFrom(s => s.Group.Id));

        // Copies only members whose names match; no member is configured.
        CreateMap<ApplicationUser, ApplicationUserMinimalViewModel>();

        // With a linked user, UserName is "First Last" and Email is the user's address. Without
        // one, UserName is null and Email falls back to the address stored on the log entry.
        CreateMap<Log, LogResource>()
            .ForMember(m => m.UserName, m => m.MapFrom(s => s.ApplicationUser == null ? null : s.ApplicationUser.FirstName + " " + s.ApplicationUser.LastName))
             .ForMember(s => s.Email, m => m.MapFrom(x => x.ApplicationUser != null ? x.ApplicationUser.Email : x.Email));

        // Every ContactValues that has to become a string, including ContactValues members of
        // other maps, goes through Convert.ToString.
        CreateMap<ContactValues, string>().ConvertUsing(System.Convert.ToString);
        // FormattedAddress has the form "Street, PostCode City, CountryName", and
        // FormattedParsedComponents has the form "Name <Nip>". For example, Name "X" and Nip "1"
        // give "X <1>". IsDeleted is the inverse of IsActive, and LanguageName is "eng" when IsEn
        // is set and "pol" otherwise. HasManyLicences is true when the licence model converts to a
        // number above 1. Status is parsed from ImportStatusId.
        CreateMap<Company, CompanyResource>()
          .ForMember(s => s.CacheDate, m => m.MapFrom(s => s.CachedChildrenDate))
          .ForMember(s => s.FormattedAddress, m => m.MapFrom(s => $"{s.Street}, {s.PostCode} {s.City}, {s.Country.Name}"))
        .ForMember(m => m.FormattedParsedComponents, m => m.MapFrom(s => $"{s.Name} <{s.Nip}>"))
         .ForMember(s => s.DefaultLang, m => m.MapFrom(s => s.DefaultLang.ToString()))
         .ForMember(s => s.IsDeleted, m => m.MapFrom(s => !s.IsActive))
         .ForMember(s => s.CompanyParent, m => m.MapFrom(s => s.Parent.Name))
         .ForMember(s => s.LanguageName, m => m.MapFrom(s => s.IsEn ? "eng" : "pol"))
         .ForMember(s => s.HasManyLicences, m => m.MapFrom(s => System.Convert.ToInt32(s.LicenceModel) > 1))
         .ForMember(s => s.HrComponentModel, m => m.MapFrom(s => s.HrComponentModels))
         .ForMember(s => s.Licenses, m => m.MapFrom(s => s.Licences))
         .ForMember(s => s.Mails, m => m.MapFrom(s => s.Mails.Select(x => x.Mail)))
         .ForMember(s => s.AppDomainName, m => m.MapFrom(s => s.CompanyAppDomainNames.Select(k => k.AppDomainName)))
         .ForMember(m => m.Status, m => m.MapFrom(m => ImportStatus.Parse(m.ImportStatusId)));

        CreateMap<AttachmentDefinition, AttachmentDefinitionResource>()
             .ForMember(s => s.AllowedContentType, m => m.MapFrom(s => s.AllowedContentTypes.Select(k => k.MediaTypeId)))
             .ForMember(k => k.AllowedExtension, m => m.MapFrom(k => k.AllowedContentTypes.Select(s => s.MediaTypeId)));

        CreateMap<OrderedPermission, OrderedPermissionResource>();
        // The Mapperly ToApplicationUserResource maps the same pair with different rules. This one
        // fills FullName, the first open link's company name and the role resources, taking every
        // role link whether active or not. HasManager is true only when the Manager navigation is
        // loaded and set.
        CreateMap<ApplicationUser, ApplicationUserResource>()
             .ForMember(s => s.FullName, m => m.MapFrom(s => s.FullName))
             .ForMember(s => s.CompanyName, m => m.MapFrom(s => s.ApplicationUserCompanies.FirstOrDefault(k => k.EndDate == null).Company.Name))
             .ForMember(s => s.HasManager, m => m.MapFrom(s => s.Manager != null))
             .ForMember(s => s.ApplicationRoleResource, m => m.MapFrom(s => s.ApplicationRoleApplicationUsers.Select(k => k.ApplicationRole)));
        // Identity, hierarchy, membership and creator are kept on the local group and are never
        // taken from synchronization data.
        CreateMap<SynchronizationGroup, Group>()
            .ForMember(s => s.ExternalId, m => m.Ignore())
            .ForMember(s => s.Id, m => m.Ignore())
            .ForMember(s => s.ApplicationUserGroups, m => m.Ignore())
            .ForMember(s => s.CreatedByApplicationUser, m => m.Ignore())
            .ForMember(s => s.ParentId, m => m.Ignore())
            .ForMember(s => s.CreatedByApplicationUserId, m => m.Ignore());

        // Id, ExternalId, ParentId and Name are never taken from the resource, so this map cannot
        // rename a group or move it in the tree. Only the other members and the predefined Code
        // are applied.
        CreateMap<GroupResource, Group>()
            .ForMember(s => s.Id, m => m.Ignore())
            .ForMember(s => s.ExternalId, m => m.Ignore())
            .ForMember(s => s.ParentId, m => m.Ignore())
            .ForMember(s => s.Name, m => m.Ignore())
            .ForMember(s => s.ApplicationUserGroups, m => m.Ignore())
            .ForMember(s => s.CreatedByApplicationUser, m => m.Ignore())
            .ForMember(s => s.CreatedByApplicationUserId, m => m.Ignore())
            .AfterMap((s, d) =>
            {
                // Predefined groups get their Code from the resource id. For example, id 7 gives
                // Code "7". Other groups keep the Code that was mapped normally.
                if (s.Type == GroupType.Predefined)
                {
                    d.Code = s.Id.ToString();
                }


            });

        // Uses the same rule as the create resource: user links fill ApplicationRoles and
        // permission entries fill Permissions.
        CreateMap<ApplicationRoleResource, ApplicationRole>()
            .ForMember(s => s.ApplicationRoles, m => m.MapFrom(s => s.ApplicationRoleApplicationUsers))
            .ForMember(s => s.Permissions, m => m.MapFrom(s => s.ApplicationRolePermissions));

        // IsPartOfGroup becomes true when the flag is set or a ParentId is given. Whenever
        // CachedChildrenDate has a value, each mapping writes a fresh Guid into
        // CacheExpirationMask, so two mappings never produce the same mask. IsActive, CreatedDate,
        // UserName and ModifyByApplicationUser keep their stored values.
        CreateMap<CompanyResource, Company>()
       .ForMember(s => s.ApplicationUserCompanies, m => m.MapFrom(s => s.UserCompanies))
        .ForMember(s => s.IsPartOfGroup, m => m.MapFrom(s => s.IsPartOfGroup || s.ParentId.HasValue))
        .ForMember(s => s.ExportBetweenDate, m => m.MapFrom(s => s.ExportBetweenDate))
        .ForMember(s => s.ExportEmployeesNotInDb, m => m.MapFrom(s => s.ExportEmployeesNotInDb))
        .ForMember(s => s.LicenceModel, m => m.MapFrom(s => s.LicenceModel))
        .ForMember(s => s.HasEmployeeFirstLevelSupport, m => m.MapFrom(s => s.HasEmployeeFirstLevelSupport))
        .ForMember(s => s.HasManyLicences, m => m.MapFrom(s => s.HasManyLicences))
         .ForMember(s => s.IsImporting, m => m.MapFrom(s => s.IsImporting))
         .ForMember(s => s.CachedChildren, m => m.MapFrom(s => s.CachedChildrenDate))
         .ForMember(s => s.CacheExpirationMask, m => m.MapFrom(s => s.CachedChildrenDate != null ? Guid.NewGuid() : (Guid?)null))
         .ForMember(s => s.ParentId, m => m.MapFrom(s => s.ParentId))
         .ForMember(s => s.HrComponentModels, m => m.MapFrom(s => s.HrComponentModel))
         .ForMember(s => s.Licences, m => m.MapFrom(s => s.Licenses))
         .ForMember(s => s.IsActive, m => m.Ignore())
         .ForMember(s => s.CreatedDate, m => m.Ignore())
         .ForMember(s => s.UserName, m => m.Ignore())
         .ForMember(s => s.ModifyByApplicationUser, m => m.Ignore());


        // Id, HealthStatus, CreatedDate and ModifiedDate are excluded from member mapping, so the
        // AfterMap below is the only step that writes the timestamps. Permissions fill
        // AdditionalUserPermissions.
        CreateMap<AdministrationUserWithRolesResource, ApplicationUser>()
           .ForMember(s => s.Id, m => m.Ignore())
           .ForMember(s => s.HealthStatus, m => m.Ignore())
           .ForMember(s => s.ApplicationRoleApplicationUsers, m => m.MapFrom(s => s.ApplicationRoleIds))
           .ForMember(s => s.CreatedDate, m => m.Ignore())
           .ForMember(s => s.FirstName, m => m.MapFrom(s => s.FirstName))
           .ForMember(s => s.LastName, m => m.MapFrom(s => s.LastName))
           .ForMember(s => s.PhoneNumber, m => m.MapFrom(s => s.PhoneNumber))
            .ForMember(s => s.HasShowPhoneNumber, m => m.MapFrom(s => s.HasShowPhoneNumber))
           .ForMember(s => s.StartDate, m =>
           {
               // As in the contact map, a null date leaves the user's current value in place.
               m.PreCondition(s => s.StartDate != null);
               m.MapFrom(s => s.StartDate.Value);
           })
           .ForMember(s => s.EndDate, m =>
           {
               m.PreCondition(s => s.EndDate != null);
               m.MapFrom(s => s.EndDate.Value);
           })
           .ForMember(s => s.IdInCompany, m => m.MapFrom(s => s.IdInCompany))
           .ForMember(s => s.ManagerId, m => m.MapFrom(s => s.ManagerId))
           .ForMember(s => s.ModifiedDate, m => m.Ignore())
           .ForMember(x => x.ReceiveEmails, z => z.MapFrom(s => s.ReceiveEmails))
           .ForMember(s => s.ApplicationUserCompanies, m => m.MapFrom(s => s.CompanyId))
           .ForMember(s => s.AdditionalUserPermissions, m => m.MapFrom(s => s.Permissions))
           .AfterMap((s, d) =>
           {
               // A resource with an id counts as an edit and only updates ModifiedDate. One
               // without an id counts as a creation. The other timestamp keeps its previous value,
               // and both use UTC.
               if (s.Id.HasValue)
               {
                   d.ModifiedDate = DateTime.UtcNow;
               }
               else
               {
                   d.CreatedDate = DateTime.UtcNow;
               }
           });

        // A CreatedDate or ModifiedDate equal to default(DateTime) is treated as unset and
        // replaced by the current UTC time. Any other value is copied as sent.
        CreateMap<SynchronizationUser, ApplicationUser>()
                         .ForMember(s => s.CreatedDate, m => m.MapFrom(s => s.CreatedDate == default ? DateTime.UtcNow : s.CreatedDate))
          .ForMember(s => s.FirstName, m => m.MapFrom(s => s.FirstName))
          .ForMember(s => s.LastName, m => m.MapFrom(s => s.LastName))
          .ForMember(s => s.PhoneNumber, m => m.MapFrom(s => s.PhoneNumber))

          .ForMember(s => s.ReceiveEmails, m => m.MapFrom(s => s.ReceiveEmails))
          .ForMember(s => s.HasShowPhoneNumber, m => m.MapFrom(s => s.HasShowPhoneNumber))
          .ForMember(s => s.StartDate, m =>
          {
              // The same null rule holds for synchronized users: a missing date never clears a
              // stored one.
              m.PreCondition(s => s.StartDate != null);
              m.MapFrom(s => s.StartDate.Value);
          })
          .ForMember(s => s.EndDate, m =>
          {
              m.PreCondition(s => s.EndDate != null);
              m.MapFrom(s => s.EndDate.Value);
          })
          .ForMember(s => s.IdInCompany, m => m.MapFrom(s => s.IdInCompany))
          .ForMember(s => s.ManagerId, m => m.MapFrom(s => s.ManagerId))
          .ForMember(s => s.ModifiedDate, m => m.MapFrom(s => s.ModifiedDate == default ? DateTime.UtcNow : s.ModifiedDate))
          .ForMember(s => s.ApplicationRoleApplicationUsers, m => m.MapFrom(s => s.ApplicationRoleIds))
          .ForMember(s => s.AdditionalUserPermissions, m => m.MapFrom(s => s.Permissions))
          .ForMember(s => s.ApplicationUserCompanies, m => m.MapFrom(s => s.CompanyId));

        // Uses the same rules as the synchronization map, with defaulted timestamps replaced by
        // UTC now. The Mapperly ToApplicationUser maps this pair too and builds DisplayName, which
        // this map does not set.
        CreateMap<CreateApplicationUserResource, ApplicationUser>()
                 .ForMember(s => s.CreatedDate, m => m.MapFrom(s => s.CreatedDate == default ? DateTime.UtcNow : s.CreatedDate))
          .ForMember(s => s.FirstName, m => m.MapFrom(s => s.FirstName))
          .ForMember(s => s.LastName, m => m.MapFrom(s => s.LastName))
          .ForMember(s => s.PhoneNumber, m => m.MapFrom(s => s.PhoneNumber))

          .ForMember(s => s.ReceiveEmails, m => m.MapFrom(s => s.ReceiveEmails))
          .ForMember(s => s.HasShowPhoneNumber, m => m.MapFrom(s => s.HasShowPhoneNumber))
          .ForMember(s => s.StartDate, m =>
          {
              m.PreCondition(s => s.StartDate != null);
              m.MapFrom(s => s.StartDate.Value);
          })
          .ForMember(s => s.EndDate, m =>
          {
              m.PreCondition(s => s.EndDate != null);
              m.MapFrom(s => s.EndDate.Value);
          })
          .ForMember(s => s.IdInCompany, m => m.MapFrom(s => s.IdInCompany))
          .ForMember(s => s.ManagerId, m => m.MapFrom(s => s.ManagerId))
          .ForMember(s => s.ModifiedDate, m => m.MapFrom(s => s.ModifiedDate == default ? DateTime.UtcNow : s.ModifiedDate))
          .ForMember(s => s.ApplicationRoleApplicationUsers, m => m.MapFrom(s => s.ApplicationRoleIds))
          .ForMember(s => s.AdditionalUserPermissions, m => m.MapFrom(s => s.Permissions))
          .ForMember(s => s.ApplicationUserCompanies, m => m.MapFrom(s => s.CompanyId));
    }

    /// <summary>
    /// A new list is built at every level of the recursion, so a deep tree allocates one list per
    /// visited group.
    /// </summary>
    private static List<Group> ConcatInMaps(Group k)
    {
        // Returns every descendant of k, not k itself, children first and then each child's
        // subtree. For a chain A→B→C, ConcatInMaps(A) yields B, C. A cycle in GroupChildren would
        // recurse without end.
        return k.GroupChildren.Concat(k.GroupChildren.SelectMany(s => ConcatInMaps(s))).ToList();
    }
}
