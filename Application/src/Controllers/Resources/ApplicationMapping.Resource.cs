/*
 * Registers the AutoMapper map that turns an ApplicationResource into a Domain.Application on a
 * MappingProfile. ConfigureApplicationResource leaves some members unmapped, copies some directly
 * and inverts every Email...Disabled flag. Every list member goes through a private helper that
 * wraps each id or sub-resource in a domain entity. The helpers for role paths and acceptance
 * queues also record each item's position in the source list as Order. Most helpers are iterator
 * methods, and the two Select-based ones are deferred as well, so none of them runs until the
 * mapped sequence is enumerated.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Mapping;
using Application.Mapping.Resolvers;
using Domain;

namespace Application.Controllers.Resources
{
    public static class ApplicationMappingResource
    {
        /// <summary>
        /// Extension method on MappingProfile; the map below exists only after a profile calls it.
        /// Members marked Ignore are not written by this map, so they keep whatever value the
        /// destination object already holds.
        /// </summary>
        public static void ConfigureApplicationResource(this MappingProfile profile)
        {
            // HrDataType feeds ApplicationHrItemType and CollectiveDataInput feeds
            // ApplicationHrItemRangeMode. Each Email...Disabled member gets the negation of the
            // source flag with the same name, so a resource value of true stores false.
            // CrossAllowedGroups and OnlyInitialAcceptationRoles become entity lists inline, one
            // entity per id. ApplicationPrints is filled by ApplicationPrintResolver instead of a
            // lambda.
            profile.CreateMap<ApplicationResource, Domain.Application>()
                .ForMember(x => x.Notifications, opt => opt.Ignore())
                .ForMember(x => x.CancelApplicationRoles, opt => opt.Ignore())
                .ForMember(x => x.ApplicationHrItemType, opt => opt.MapFrom(src => src.HrDataType))
                .ForMember(c => c.DelegationCountries, opt => opt.MapFrom(src => MapDelegationCountries(src)))
                .ForMember(c => c.DelegationDiets, opt => opt.MapFrom(src => MapDelegationDiets(src)))
                .ForMember(c => c.DelegationKmAmounts, opt => opt.MapFrom(src => MapDelegationKmAmounts(src)))
                .ForMember(c => c.Id, opt => opt.Ignore())
                .ForMember(c => c.HrItems, opt => opt.Ignore())
                .ForMember(c => c.AcceptanceType, opt => opt.Ignore())
                .ForMember(c => c.ApplicationHrItemRangeMode, opt => opt.MapFrom(src => src.CollectiveDataInput))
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
                .ForMember(c => c.AttachmentDefinitions, opt => opt.Ignore())
                .ForMember(c => c.GroupVisibility, opt => opt.Ignore())
                .ForMember(c => c.RoleVisibility, opt => opt.Ignore())
                .ForMember(c => c.AcceptanceRolePath, opt => opt.MapFrom(src => MapRoles(src)))
                .ForMember(c => c.WorkTimeAcceptanceRolePath, opt => opt.MapFrom(src => MapDelegationWorkTimeRoles(src)))
                .ForMember(c => c.AdditionalAcceptanceRolePath, opt => opt.MapFrom(src => MapAdditionalRoles(src)))
                .ForMember(c => c.AcceptanceQueue, opt => opt.MapFrom(src => MapAcceptanceQueueResources(src)))
                .ForMember(c => c.AdditionalAcceptanceQueue, opt => opt.MapFrom(src => MapAdditionalAcceptanceQueueResources(src)))
                .ForMember(c => c.WorkTimeAcceptanceQueue, opt => opt.MapFrom(src => MapWorkTimeAcceptanceQueueResources(src)))
                .ForMember(c => c.ApplicationMultipleCreateConfigurations, opt => opt.MapFrom(src => MapMultiCompany(src)))
                .ForMember(c => c.ApplicationMultipleCreateConfigurationsParents, opt => opt.Ignore())
                .ForMember(c => c.Category, opt => opt.Ignore())
                .ForMember(c => c.HideAccountingRoles, opt => opt.MapFrom(src => MapHideAccountingRoles(src)))
                .ForMember(c => c.ApplicationRelatedBalances, opt => opt.MapFrom(src => MapRelatedBalanceApplications(src)))
                .ForMember(c => c.ResourcesSkippingApplicationRequirement, opt => opt.Ignore())
                .ForMember(dest => dest.CrossAllowedGroups,
                    opt => opt.MapFrom(src => src.CrossAllowedGroups.Select(x => new Domain.ApplicationModel.CrossAllowedApplicationGroup { GroupId = x }).ToList()))
                .ForMember(dest => dest.OnlyInitialAcceptationRoles,
                    opt => opt.MapFrom(src => src.OnlyInitialAcceptationRoles.Select(r => new Domain.ApplicationModel.ApplicationRoleOnlyInitRelation { RoleId = r }).ToList()))
                .ForMember(x => x.ApplicationPrints, opt => opt.MapFrom<ApplicationPrintResolver>());
        }

        /// <summary>
        /// Wraps each id in ApplicationRelatedBalances in a new ApplicationRelatedBalance, stored
        /// as RelatedApplicationId. No Order is set, so the source order is not kept as data.
        /// </summary>
        private static IEnumerable<Domain.ApplicationRelatedBalance> MapRelatedBalanceApplications(ApplicationResource resource)
        {
            // An empty source list gives an empty sequence, so the domain collection receives no
            // entries.
            if (resource.ApplicationRelatedBalances.Count == 0)
                yield break;
            // The loop variable is called roleId, but each value it holds is written to
            // RelatedApplicationId.
            foreach (var roleId in resource.ApplicationRelatedBalances)
                yield return new Domain.ApplicationRelatedBalance
                {
                    RelatedApplicationId = roleId
                };
        }

        /// <summary>
        /// Wraps each role id in HideAccountingRoles in an ApplicationHideAccountingRole, one
        /// entity per id, including duplicate ids.
        /// </summary>
        private static IEnumerable<Domain.ApplicationHideAccountingRole> MapHideAccountingRoles(ApplicationResource resource)
        {
            if (resource.HideAccountingRoles.Count == 0)
                yield break;
            foreach (var roleId in resource.HideAccountingRoles)
                yield return new Domain.ApplicationHideAccountingRole
                {
                    RoleId = roleId
                };
        }

        /// <summary>
        /// Turns each country id in DelegationCountries into an ApplicationCountry holding only
        /// CountryId. An empty list gives an empty sequence.
        /// </summary>
        private static IEnumerable<Domain.ApplicationCountry> MapDelegationCountries(ApplicationResource resource)
        {
            if (resource.DelegationCountries.Count == 0)
                yield break;
            foreach (var countryId in resource.DelegationCountries)
                yield return new Domain.ApplicationCountry
                {
                    CountryId = countryId
                };
        }

        /// <summary>
        /// Projects each km-amount entry into a new entity. The four vehicle-class amounts are
        /// copied as they are, and ExpiryDate is converted through its ToDateTime method. Select is
        /// deferred, so the conversion runs only when the result is enumerated, and an empty list
        /// gives an empty sequence.
        /// </summary>
        private static IEnumerable<Domain.ApplicationDelegationKmAmount> MapDelegationKmAmounts(ApplicationResource resource)
        {
            return resource.DelegationKmAmounts.Select(d => new Domain.ApplicationDelegationKmAmount()
            {
                ExpiryDate = d.ExpiryDate.ToDateTime(),
                DelegationKmMopedAmount = d.DelegationKmMopedAmount,
                DelegationKmMotorcycleAmount = d.DelegationKmMotorcycleAmount,
                DelegationKmCarBiggerAmount = d.DelegationKmCarBiggerAmount,
                DelegationKmCarSmallerAmount = d.DelegationKmCarSmallerAmount
            });
        }

        /// <summary>
        /// Projects each diet entry into an ApplicationDelegationDiet, copying DelegationDietAmount
        /// and converting ExpiryDate with ToDateTime. The projection has no empty check and stays
        /// deferred like the km-amount one.
        /// </summary>
        private static IEnumerable<Domain.ApplicationDelegationDiet> MapDelegationDiets(ApplicationResource resource)
        {
            return resource.DelegationDiets.Select(d => new Domain.ApplicationDelegationDiet()
            {
                ExpiryDate = d.ExpiryDate.ToDateTime(),
                DelegationDietAmount = d.DelegationDietAmount
            });
        }

        /// <summary>
        /// Builds the work-time acceptance queue. Each entry keeps only its Type, and its position
        /// in the source list becomes Order.
        /// </summary>
        private static IEnumerable<Domain.ApplicationDelegationWorkTimeAcceptanceRoleQueue> MapWorkTimeAcceptanceQueueResources(ApplicationResource resource)
        {
            if (resource.WorkTimeAcceptanceQueue.Count == 0)
                yield break;
            // The index is a short and doubles as both the list position and the Order value.
            short index = 0;
            // For a queue of types [X, Y, Z], the loop yields Orders 0, 1 and 2 in that sequence.
            while (index < resource.WorkTimeAcceptanceQueue.Count)
            {
                yield return new Domain.ApplicationDelegationWorkTimeAcceptanceRoleQueue
                {
                    Order = index,
                    Type = resource.WorkTimeAcceptanceQueue[index].Type
                };
                // Increments only after the yield, so the first element always gets Order 0.
                index++;
            }
        }

        /// <summary>
        /// Same scheme as the work-time queue, applied to AdditionalAcceptanceQueue. Each entry
        /// carries its Type and its zero-based position as Order.
        /// </summary>
        private static IEnumerable<Domain.ApplicationAdditionalAcceptanceRoleQueue> MapAdditionalAcceptanceQueueResources(ApplicationResource resource)
        {
            if (resource.AdditionalAcceptanceQueue.Count == 0)
                yield break;
            // The short index is assigned straight into Order for each yielded entity.
            short index = 0;
            while (index < resource.AdditionalAcceptanceQueue.Count)
            {
                yield return new Domain.ApplicationAdditionalAcceptanceRoleQueue
                {
                    Order = index,
                    Type = resource.AdditionalAcceptanceQueue[index].Type
                };
                // Moves on to the next queue position after the current entity has been yielded.
                index++;
            }
        }

        /// <summary>
        /// Builds the main acceptance queue. The order of resource.AcceptanceQueue becomes the
        /// stored Order, starting at 0.
        /// </summary>
        private static IEnumerable<Domain.ApplicationAcceptanceQueue> MapAcceptanceQueueResources(ApplicationResource resource)
        {
            if (resource.AcceptanceQueue.Count == 0)
                yield break;
            // The index counts positions in AcceptanceQueue and supplies the Order value.
            short index = 0;
            while (index < resource.AcceptanceQueue.Count)
            {
                yield return new Domain.ApplicationAcceptanceQueue
                {
                    Order = index,
                    Type = resource.AcceptanceQueue[index].Type
                };
                // Advances to the next position; the loop stops once the index reaches Count.
                index++;
            }
        }

        /// <summary>
        /// Copies only ApplicationId from each entry of ApplicationMultipleCreateConfiguration; no
        /// other field of the source entry is carried over.
        /// </summary>
        private static IEnumerable<Domain.ApplicationMultipleCreateConfiguration> MapMultiCompany(ApplicationResource resource)
        {
            if (resource.ApplicationMultipleCreateConfiguration.Count == 0)
                yield break;
            foreach (var applicationId in resource.ApplicationMultipleCreateConfiguration)
                yield return new Domain.ApplicationMultipleCreateConfiguration
                {
                    ApplicationId = applicationId.ApplicationId
                };
        }

        /// <summary>
        /// Maps AdditionalRoleIds to additional role-path entities, with the list index as Order.
        /// For ids [7, 3], this gives RoleId 7 with Order 0 and RoleId 3 with Order 1.
        /// </summary>
        private static IEnumerable<Domain.ApplicationAcceptanceAdditionalRolePath> MapAdditionalRoles(ApplicationResource resource)
        {
            if (resource.AdditionalRoleIds.Count == 0)
                yield break;
            for (int i = 0; i < resource.AdditionalRoleIds.Count; i++)
            {
                // Read by index so that i can also supply Order; the same id at two positions
                // yields two entities.
                var roleId = resource.AdditionalRoleIds[i];
                yield return new Domain.ApplicationAcceptanceAdditionalRolePath
                {
                    RoleId = roleId,
                    Order = i
                };
            }

        }

        /// <summary>
        /// Maps WorkTimeRoleIds to work-time role-path entities in list order, with Order starting
        /// at 0.
        /// </summary>
        private static IEnumerable<Domain.ApplicationAcceptanceDelegationWorkTimeRolePath> MapDelegationWorkTimeRoles(ApplicationResource resource)
        {
            if (resource.WorkTimeRoleIds.Count == 0)
                yield break;
            for (int i = 0; i < resource.WorkTimeRoleIds.Count; i++)
            {
                // The element at position i becomes the RoleId whose Order is i.
                var roleId = resource.WorkTimeRoleIds[i];
                yield return new Domain.ApplicationAcceptanceDelegationWorkTimeRolePath
                {
                    RoleId = roleId,
                    Order = i
                };
            }
        }

        /// <summary>
        /// Maps RoleIds to the main acceptance role path. Unlike the other role helpers, each
        /// source element is an object, and its FinalAcceptationQueueSkip value is copied with its
        /// RoleId.
        /// </summary>
        private static IEnumerable<Domain.ApplicationAcceptanceRolePath> MapRoles(ApplicationResource resource)
        {
            if (resource.RoleIds.Count == 0)
                yield break;
            // The loop index is the path position: the first role in RoleIds gets Order 0.
            for (int i = 0; i < resource.RoleIds.Count; i++)
            {
                // Each element supplies both the role id and its FinalAcceptationQueueSkip setting
                // for this path step.
                var applicationRoleResource = resource.RoleIds[i];
                yield return new Domain.ApplicationAcceptanceRolePath
                {
                    RoleId = applicationRoleResource.RoleId,
                    Order = i,
                    FinalAcceptationQueueSkip = applicationRoleResource.FinalAcceptationQueueSkip
                };
            }
        }
    }

}
