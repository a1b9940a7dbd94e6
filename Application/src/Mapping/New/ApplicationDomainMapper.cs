/*
 * Builds the AutoMapper rule that turns a domain application definition into the
 * ApplicationResource shape. One extension call on the mapping profile defines the whole map, so
 * it has to run while the profile is being configured, before the mapper configuration is built.
 * Child collections become lists of ids or small resource objects, some of them sorted on the way,
 * and a group of email flags is inverted. Several resource members are ignored, so they keep
 * default values after mapping and must be filled by code that runs after the mapper.
 */
using System;
using System.Linq;
using Application.Controllers.Resources;
using AutoMapper;
using Domain;
using Domain.Helpers;
using Microsoft.Extensions.Primitives;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.Mapping.New;

/// <summary>
/// Holds no state; everything it adds comes from the single fluent chain below.
/// CancelApplicationRoles are split on AllowWithoutLimitations, so each role lands in exactly one
/// list: true goes to CancelApplicationRolesIds and false to LimitCancelApplicationRolesIds.
/// Conflicts and ApplicationRelatedBalances both receive the same RelatedApplicationId list. Each
/// MultiCompany entry reads c.Application.Category.Company.Name, so that related application, its
/// category and its company must be loaded to produce the names.
/// </summary>
public static class ApplicationDomainMapper
{
    /// <summary>
    /// Adds one map, Domain.Application to ApplicationResource, to the given profile; no source
    /// object is read here, only configuration is recorded. Members not named in the chain fall
    /// back to AutoMapper's matching by name. Seven members are ignored: Notifications,
    /// OvertimeBalance, OvertimeHourCollect, IsOvertime, Substantiation, IsAvailable and
    /// HideAccountingRoles. Dropping one of those Ignore calls makes AutoMapper look for a source
    /// member of the same name, and if none exists, configuration validation reports it as
    /// unmapped.
    /// </summary>
    public static void ConfigureApplicationDomain(this MappingProfile profile)
    {
        // Each Email...Disabled member gets the negation of its source flag:
        // EmailHtmlRejectedDisabled true on the domain arrives as false, so the resource value
        // reads as enabled. Diet and km rates are sorted by ExpiryDate ascending, and the date
        // becomes a Unix timestamp. HR items sort by Id, and work-time and additional role paths
        // sort by Order. Acceptance queues keep source order but carry Order. UseAttachment is
        // true only when AttachmentDefinitionId has a value, yet an Attachment object is always
        // created, possibly with a null Id.
        profile.CreateMap<Domain.Application, ApplicationResource>()
            .ForMember(x => x.Notifications, opt => opt.Ignore())
            .ForMember(prop => prop.DelegationCountries, src => src.MapFrom(src => src.DelegationCountries.Select(x => x.CountryId).ToList()))
            .ForMember(prop => prop.DelegationDiets, src => src.MapFrom(src => src.DelegationDiets.OrderBy(c => c.ExpiryDate).Select(c => new ApplicationDelegationDietResource
            {
                Id = c.Id,
                ExpiryDate = c.ExpiryDate.ToUnixTimestamp(),
                DelegationDietAmount = c.DelegationDietAmount
            }).ToList()))
            .ForMember(prop => prop.DelegationKmAmounts, src => src.MapFrom(src => src.DelegationKmAmounts.OrderBy(c => c.ExpiryDate).Select(c => new ApplicationDelegationKmAmountResource
            {
                Id = c.Id,
                ExpiryDate = c.ExpiryDate.ToUnixTimestamp(),
                DelegationKmMopedAmount = c.DelegationKmMopedAmount,
                DelegationKmMotorcycleAmount = c.DelegationKmMotorcycleAmount,
                DelegationKmCarBiggerAmount = c.DelegationKmCarBiggerAmount,
                DelegationKmCarSmallerAmount = c.DelegationKmCarSmallerAmount
            }).ToList()))
            .ForMember(prop => prop.HrData, src => src.MapFrom(src => src.HrItems.OrderBy(c=>c.Id).Select(c => new ApplicationHrItemResource
            {
                Id = c.Id,
                UseApplicationDates = c.UseApplicationDates,
                DisplayedStartDateName = c.DisplayedStartDateName,
                DisplayedEndDateName = c.DisplayedEndDateName,
                HideDatesOnApplication = c.HideDatesOnApplication,
                BlockAddingElements = c.BlockAddingElements,
                AllowCopyAttachment = c.AllowCopyAttachment,
                DisplayedName = c.DisplayedName,
                Description = c.Description,
                Required = c.Required,
                AutoInitWhenEmpty = c.AutoInitWhenEmpty,
                UseAttachment = c.AttachmentDefinitionId.HasValue,
                Element = new ApplicationHrItemElementResource
                {
                    ElementId = c.HrComponentId
                },
                Attachment = new ApplicationHrItemAttachmentResource
                {
                    Id = c.AttachmentDefinitionId
                },
                HrItemDefaultValue = c.SetDefaultValue,
                HrItemSettlementModule = c.SettlementModule,
                Hidden = c.Hidden,
                Attributes = c.Attributes.Select(att => new ApplicationHrItemAttributeResource
                {
                    Id = att.HrComponentId,
                    Hidden = att.Hidden,
                    BlockAddingElements = att.BlockAddingElements,
                    EnablesDependentElements = att.EnablesDependentElements,
                    Required = att.Required,
                    NewLine = att.NewLine,
                    HrItemDefaultValue = att.SetDefaultValue,
                    HrItemSettlementModule = att.SettlementModule
                }).ToList()
            }).ToList()))
            .ForMember(c => c.OvertimeBalance, opt => opt.Ignore())
            .ForMember(c => c.OvertimeHourCollect, opt => opt.Ignore())
            .ForMember(c => c.IsOvertime, opt => opt.Ignore())
            .ForMember(c => c.Substantiation, opt => opt.Ignore())
            .ForMember(x => x.HrDataType, opt => opt.MapFrom(src => src.ApplicationHrItemType))
            .ForMember(c => c.CollectiveDataInput, opt => opt.MapFrom(src => src.ApplicationHrItemRangeMode))
            .ForMember(c => c.EmailHtmlAttachmentUploadedDisabled, opt => opt.MapFrom(src => !src.EmailHtmlAttachmentUploadedDisabled))
            .ForMember(c => c.EmailHtmlErpErrorDisabled, opt => opt.MapFrom(src => !src.EmailHtmlErpErrorDisabled))
            .ForMember(c => c.EmailHtmlRemovedFromErpDisabled, opt => opt.MapFrom(src => !src.EmailHtmlRemovedFromErpDisabled))
            .ForMember(c => c.EmailAcceptanceButtonsDisabled, opt => opt.MapFrom(src => !src.EmailAcceptanceButtonsDisabled))
            .ForMember(c => c.EmailShowApplicationButtonDisabled, opt => opt.MapFrom(src => !src.EmailShowApplicationButtonDisabled))
            .ForMember(c => c.EmailHtmlAcceptanceDeputyForceDisabled, opt => opt.MapFrom(src => !src.EmailHtmlAcceptanceDeputyForceDisabled))
            .ForMember(c => c.EmailHtmlAcceptanceDeputyDisabled, opt => opt.MapFrom(src => !src.EmailHtmlAcceptanceDeputyDisabled))
            .ForMember(c => c.EmailHtmlAcceptanceUserDisabled, opt => opt.MapFrom(src => !src.EmailHtmlAcceptanceUserDisabled))
            .ForMember(c => c.EmailHtmlOwnerStartDisabled, opt => opt.MapFrom(src => !src.EmailHtmlOwnerStartDisabled))
            .ForMember(c => c.EmailHtmlOwnerStartNoDeputyDisabled, opt => opt.MapFrom(src => !src.EmailHtmlOwnerStartNoDeputyDisabled))
            .ForMember(c => c.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled, opt => opt.MapFrom(src => !src.EmailHtmlAcceptanceUserWithoutLastAcceptancePersonDisabled))
            .ForMember(c => c.EmailHtmlOwnerEndDisabled, opt => opt.MapFrom(src => !src.EmailHtmlOwnerEndDisabled))
            .ForMember(c => c.EmailHtmlSentToErpDisabled, opt => opt.MapFrom(src => !src.EmailHtmlSentToErpDisabled))
            .ForMember(c => c.EmailHtmlRejectedDisabled, opt => opt.MapFrom(src => !src.EmailHtmlRejectedDisabled))
            .ForMember(c => c.EmailHtmlCanceledDisabled, opt => opt.MapFrom(src => !src.EmailHtmlCanceledDisabled))
            .ForMember(c => c.EmailHtmlDeputyAcceptedDisabled, opt => opt.MapFrom(src => !src.EmailHtmlDeputyAcceptedDisabled))
            .ForMember(c => c.IsAvailable, opt => opt.Ignore())
            .ForMember(c => c.GroupVisibility, src => src.MapFrom(src => src.GroupVisibility.Select(c => new ApplicationVisibilityResource
            {
                Id = c.GroupId,
                Type = c.Type
            }).ToList()))
            .ForMember(c => c.RoleVisibility, src => src.MapFrom(src => src.RoleVisibility.Select(c => new ApplicationVisibilityResource
            {
                Id = c.ApplicationRoleId,
                Type = c.Type
            }).ToList()))
            .ForMember(c => c.RoleIds,
                src => src.MapFrom(src => src.GetAcceptanceRolePath().Select(c => c.RoleId)))
            .ForMember(c => c.WorkTimeRoleIds,
                src => src.MapFrom(src => src.WorkTimeAcceptanceRolePath.OrderBy(c => c.Order).Select(c => c.RoleId)))
            .ForMember(c => c.AdditionalRoleIds,
                src => src.MapFrom(src => src.AdditionalAcceptanceRolePath.OrderBy(c => c.Order).Select(c => c.RoleId)))
            .ForMember(c => c.ApplicationMultipleCreateConfiguration,
                src => src.MapFrom(src => 
                    src.ApplicationMultipleCreateConfigurations.Select(c => new MultiCompany
                    {
                        ApplicationId = c.ApplicationId,
                        ApplicationName = c.Application.Name,
                        CompanyName = c.Application.Category.Company.Name
                    })))
            .ForMember(c => c.AcceptanceQueue,
                src => src.MapFrom(src => src.AcceptanceQueue.Select(c => new ApplicationAcceptanceQueueResource
                {
                    Id = c.Id,
                    Order = c.Order,
                    Type = c.Type
                })))
            .ForMember(c => c.WorkTimeAcceptanceQueue,
                src => src.MapFrom(src => src.WorkTimeAcceptanceQueue.Select(c => new ApplicationAcceptanceQueueResource
                {
                    Id = c.Id,
                    Order = c.Order,
                    Type = c.Type
                })))
            .ForMember(c => c.AdditionalAcceptanceQueue,
                src => src.MapFrom(src => src.AdditionalAcceptanceQueue.Select(c => new ApplicationAcceptanceQueueResource
                {
                    Id = c.Id,
                    Order = c.Order,
                    Type = c.Type
                })))
            .ForMember(c => c.Conflicts,
                src => src.MapFrom(src => src.ApplicationRelatedBalances.Select(c => c.RelatedApplicationId).ToList()))
            .ForMember(c => c.HideAccountingRoles, opt => opt.Ignore())
            .ForMember(c => c.ApplicationRelatedBalances,
                src => src.MapFrom(src => src.ApplicationRelatedBalances.Select(c => c.RelatedApplicationId).ToList()))
            .ForMember(c => c.LimitCancelApplicationRolesIds,
                src => src.MapFrom(src =>
                    src.CancelApplicationRoles.Where(x => !x.AllowWithoutLimitations).Select(x => x.RoleId).ToList()))
            .ForMember(c => c.CancelApplicationRolesIds,
                src => src.MapFrom(src =>
                    src.CancelApplicationRoles.Where(x => x.AllowWithoutLimitations).Select(x => x.RoleId).ToList()))
            .ForMember(dest => dest.CrossAllowedGroups,
                src => src.MapFrom(src => src.CrossAllowedGroups.Select(x => x.GroupId).ToList()))
            .ForMember(dest => dest.OnlyInitialAcceptationRoles,
                src => src.MapFrom(src => src.OnlyInitialAcceptationRoles.Select(x => x.RoleId).ToList()))
            .ForMember(dest => dest.ResourcesSkippingApplicationRequirement,
                src => src.MapFrom(src => src.ResourcesSkippingApplicationRequirement.Select(x => x.Id).ToList()))
            .ForMember(dest => dest.ApplicationPrints,
                src => src.MapFrom(src => src.ApplicationPrints.Select(x => new ApplicationPrintResource(x.Id, x.Name,
                    x.PrintHtml, x.AddAcceptanceInfo, x.RoleIds, x.GroupIds)).ToList()));
    }
}
