/*
 * Registers AutoMapper conversions between domain entities and API resources for categories,
 * users, companies, roles, HR components, attachment definitions, applications and logs. Most maps
 * copy same-named members. Overrides cover computed members such as a "LastName FirstName" display
 * name, join-table rows reduced to ids, and nullable contact ids. Application prints going from
 * resource to entity pass through ApplicationPrintResolver, which reuses print objects already on
 * the target application so that updates change them in place.
 */
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Extensions;
using Application.Mapping.Resolvers;
using AutoMapper;
using Domain;
using Domain.ApplicationModel;
using Domain.Helpers;
using Domain.Hr;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Application.Mapping
{
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<ApplicationCategory, ApplicationCategoryResource>();
            CreateMap<CreateApplicationCategory, ApplicationCategory>();

            // The display name is the last name, a single space, then the first name: LastName "B"
            // and FirstName "A" give "B A". The same rule repeats in the next four user maps and
            // in the log map.
            CreateMap<SynchronizationUser, ApplicationUser>()
                .ForMember(dest => dest.FullNameFormatted,
                    opt => opt.MapFrom(src => src.LastName + " " + src.FirstName));

            CreateMap<ApplicationUser, AdministrationUserResource>()
                .ForMember(dest => dest.FullNameFormatted,
                    opt => opt.MapFrom(src => src.LastName + " " + src.FirstName));

            CreateMap<CreateApplicationUserResource, ApplicationUser>()
                .ForMember(dest => dest.FullNameFormatted,
                    opt => opt.MapFrom(src => src.LastName + " " + src.FirstName));

            CreateMap<CreateApplicationUserResource, ApplicationUserCompany>();

            CreateMap<AdministrationUserWithRolesResource, ApplicationUser>()
                .ForMember(dest => dest.FullNameFormatted,
                    opt => opt.MapFrom(src => src.LastName + " " + src.FirstName));

            CreateMap<AdministrationUserContactResource, ApplicationUser>()
                .ForMember(dest => dest.FullNameFormatted,
                    opt => opt.MapFrom(src => src.LastName + " " + src.FirstName));

            // Users carries only the ids from the company's user join rows, not user objects.
            CreateMap<Company, CompanyResource>()
                .ForMember(c => c.Users,
                    opt => opt.MapFrom(c => c.ApplicationUserCompany.Select(uc => uc.ApplicationUserId)));


            // Each role-permission join row becomes a resource holding the identity role's id and
            // name.
            CreateMap<ApplicationRole, ApplicationRoleResource>()
                .ForMember(dest => dest.Permissions, opt => opt.MapFrom(
                    src => src.ApplicationRolePermission.Select(c => new IdentityRoleResource()
                    {
                        Name = c.IdentityRole.Name,
                        Id = c.IdentityRoleId
                    }).ToList())
                );

            // Going back, only each permission's Id is kept, as IdentityRoleId on a new join row;
            // permission names sent in the resource are not used.
            CreateMap<ApplicationRoleResource, ApplicationRole>()
                .ForMember(dest => dest.ApplicationRolePermission, opt => opt.MapFrom(vm => vm.Permissions.Select(sel => new ApplicationRolePermission()
                {
                    IdentityRoleId = sel.Id
                })));


            // Rating descriptions flatten to plain strings, and both contact ids become null when
            // the component has no contact.
            CreateMap<HrComponentModel, HrComponentModelResource>()
                .ForMember(dest => dest.RatingDescriptions, opt =>
                    opt.MapFrom(c => c.RatingDescriptions.Select(r => r.Description).ToList()))
                .ForMember(dest => dest.ContactId, opt =>
                    opt.MapFrom(src => src.HrComponentContact == null ? null : src.HrComponentContact.UserApplicationId))
                .ForMember(dest => dest.ContactGroupId, opt =>
                    opt.MapFrom(src => src.HrComponentContact == null ? null : src.HrComponentContact.HrComponentContactGroupId))
                .ForMember(dest => dest.Roles, opt =>
                    opt.MapFrom(c => c.Roles.Select(role => new HrComponentModelRoleResource()
                    {
                        Id = role.ApplicationRoleId,
                        ParentId = role.ParentId.GetNullIfZero(),
                        Source = role.Source
                    })));
            
            // A missing ParentId is stored as 0; the outbound map above passes ParentId through
            // GetNullIfZero.
            CreateMap<UpdateHrComponentViewModel, HrComponentModel>()
                .ForMember(dest => dest.Roles, opt =>
                    opt.MapFrom(c => c.RoleIds.Select(r => new ApplicationRoleHrComponentModel(r.Id, r.ParentId ?? 0, r.Source))));


            CreateMap<AttachmentDefinition, AttachmentDefinitionResource>()
                .ForMember(dest => dest.AcceptanceRolePaths, opt =>
                    opt.MapFrom(src => src.Roles.Select(c => c.RoleId).ToList()));

            CreateMap<ApplicationPrintResource, ApplicationPrint>();
            CreateMap<ApplicationResource, Domain.Application>()
                .ForMember(dest => dest.ApplicationPrints, opt => opt.MapFrom<ApplicationPrintResolver>());
            CreateMap<Domain.Application, ApplicationResource>()
                .ForMember(dest => dest.ApplicationPrints, opt =>
                    opt.MapFrom(src => src.ApplicationPrints));

            CreateMap<Log, LogResource>()
                .ForMember(dest => dest.FullNameFormatted,
                    opt => opt.MapFrom(src => src.ApplicationUser.LastName + " " + src.ApplicationUser.FirstName));
        }
    }
}

namespace Application.Mapping.Resolvers
{
    /// <summary>
    /// Builds an application's print list from the incoming resource, matching incoming prints to
    /// those already on the destination by Id. Destination prints with no incoming match are left
    /// out of the returned list.
    /// </summary>
    public class ApplicationPrintResolver : IValueResolver<ApplicationResource, Domain.Application, List<ApplicationPrint>>
    {
        public List<ApplicationPrint>? Resolve(ApplicationResource src, Domain.Application dest, List<ApplicationPrint>? destMember,
            ResolutionContext context)
        {
            return src.ApplicationPrints.Select(x =>
            {
                // A null or zero Id marks a new print, which is created with Id 0.
                if (x.Id == null || x.Id == 0)
                {
                    return new ApplicationPrint
                    {
                        Id = 0,
                        Name = x.Name,
                        PrintHtml = x.PrintHtml,
                        RoleIds = x.RoleIds,
                        GroupIds = x.GroupIds,
                        AddAcceptanceInfo = x.AddAcceptanceInfo
                    };
                }

                // An Id found among the destination's prints updates that same instance and
                // returns it; a null destination list finds no match. Example: the destination
                // holds prints 5 and 7 and the input has null, 5 and 9. The result is a new print
                // with Id 0, print 5 updated in place, and a new print with Id 9, while 7 is
                // absent.
                if (dest.ApplicationPrints?.FirstOrDefault(a => a.Id == x.Id) is { } applicationPrint)
                {
                    applicationPrint.Name = x.Name;
                    applicationPrint.PrintHtml = x.PrintHtml;
                    applicationPrint.RoleIds = x.RoleIds;
                    applicationPrint.GroupIds = x.GroupIds;
                    applicationPrint.AddAcceptanceInfo = x.AddAcceptanceInfo;
                    return applicationPrint;
                }

                // A nonzero Id with no match on the destination still yields a new print carrying
                // that Id.
                return new ApplicationPrint
                {
                    Id = x.Id ?? 0,
                    Name = x.Name,
                    PrintHtml = x.PrintHtml,
                    RoleIds = x.RoleIds,
                    GroupIds = x.GroupIds,
                    AddAcceptanceInfo = x.AddAcceptanceInfo
                };
            })
                .ToList();
        }
    }
}
