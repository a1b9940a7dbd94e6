/*
 * Extension methods that copy an edited ApplicationResource onto a Domain.Application entity. Most
 * of them reconcile one child collection with an incoming list: prints, skipped resources, HR
 * items, group and role visibility, cancel roles and attachment definitions. Some take
 * IAppDbContext to load referenced entities or to mark rows for deletion. Only
 * SetDelegationFormatNumber calls SaveChangesAsync itself, so the caller must save after the other
 * methods run. The file also checks shared settings across applications and tests whether a
 * periodic hourly request applies.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core.Repositories.Delegation;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Common;
using Microsoft.EntityFrameworkCore;

namespace Application.DomainExtensions;

public static class ApplicationExtensions
{
    /// <summary>
    /// Reconciles prints by Id in two passes: it keeps only prints whose Id is present in the
    /// resources, then adds or updates. For example, with existing prints 1 and 2 and resources
    /// with Ids 2 and null, print 1 is dropped, print 2 is overwritten and a new print is added.
    /// </summary>
    public static void UpdateApplicationPrints(this Domain.Application application, List<ApplicationPrintResource> applicationPrintResources)
    {
        // Removal replaces the list instead of calling context.Remove, so deletion of the dropped
        // rows depends on how the relationship is configured.
        application.ApplicationPrints = application.ApplicationPrints
            .Where(x => applicationPrintResources.Any(y => y.Id == x.Id))
            .ToList();

        foreach (var applicationPrint in applicationPrintResources)
        {
            // A null or zero Id marks a print that has not been saved yet, and it is added with Id
            // 0.
            if (applicationPrint.Id is null or 0)
            {
                application.ApplicationPrints.Add(new ApplicationPrint
                {
                    Id = 0,
                    Name = applicationPrint.Name,
                    PrintHtml = applicationPrint.PrintHtml,
                    RoleIds = applicationPrint.RoleIds,
                    GroupIds = applicationPrint.GroupIds,
                    AddAcceptanceInfo = applicationPrint.AddAcceptanceInfo
                });
            }
            else
            {
                var item = application.ApplicationPrints.FirstOrDefault(x => x.Id == applicationPrint.Id);
                // A positive Id that matches no existing print is ignored; it is not added as a
                // new print.
                if (item is not null)
                {
                    item.Name = applicationPrint.Name;
                    item.PrintHtml = applicationPrint.PrintHtml;
                    item.RoleIds = applicationPrint.RoleIds;
                    item.GroupIds = applicationPrint.GroupIds;
                    item.AddAcceptanceInfo = applicationPrint.AddAcceptanceInfo ;
                }
            }
        }
    }
    /// <summary>
    /// Compares the sets of resource Ids, ignoring order and duplicates, and queries the database
    /// only when the sets differ.
    /// </summary>
    public static async Task SetSkippedResources(this Domain.Application application,  ApplicationResource applicationResource, Guid companyId, IAppDbContext context)
    {
        if (!application.ResourcesSkippingApplicationRequirement.Select(x => x.Id).ToHashSet().SetEquals(applicationResource.ResourcesSkippingApplicationRequirement.ToHashSet()))
        {
            // Loads only resources that belong to companyId, so Ids that are unknown or belong to
            // another company silently drop out of the new list.
            var resources = await context.Resources.Where(x => x.CompanyId == companyId && applicationResource.ResourcesSkippingApplicationRequirement.Contains(x.Id)).ToListAsync();
            application.ResourcesSkippingApplicationRequirement = resources;
        }
    }

    /// <summary>
    /// Rebuilds the HR items from scratch instead of diffing them: every existing item and its
    /// attributes is marked for deletion, then a fresh entity is created for each incoming HrData
    /// entry.
    /// </summary>
    public static void UpdateHrData(this Domain.Application application, ApplicationResource resource, ICollection<AttachmentDefinition> attachmentDefinitions, IAppDbContext context)
    {
        if (application.HrItems.Count > 0)
        {
            foreach (var attribute in application.HrItems)
            {
                if (attribute.Attributes.Count > 0)
                {
                    // Attributes are marked for deletion before their parent items.
                    context.ApplicationHrItemAttributes.RemoveRange(attribute.Attributes);
                }
            }
            context.ApplicationHrItems.RemoveRange(application.HrItems);
            // Clearing the collection leaves it holding only the newly built items added below.
            application.HrItems.Clear();
        }

        // Each attribute records the parent element's ElementId as HrComponentParentId, which ties
        // it to the item it is built under.
        foreach (var hrData in resource.HrData)
        {
            var entity = new ApplicationHrItem
            {
                AutoInitWhenEmpty = hrData.AutoInitWhenEmpty,
                UseApplicationDates = hrData.UseApplicationDates,
                HideDatesOnApplication = hrData.HideDatesOnApplication,
                BlockAddingElements = hrData.BlockAddingElements,
                AllowCopyAttachment = hrData.AllowCopyAttachment,
                DisplayedName = hrData.DisplayedName,
                Description = hrData.Description,
                DisplayedStartDateName = hrData.DisplayedStartDateName,
                DisplayedEndDateName = hrData.DisplayedEndDateName,
                Required = hrData.Required,
                SettlementModule = hrData.HrItemSettlementModule,
                SetDefaultValue = hrData.HrItemDefaultValue,
                HrComponentId = hrData.Element.ElementId,
                Hidden = hrData.Hidden,
                Attributes = hrData.Attributes.Select(x => new ApplicationHrItemAttribute
                {
                    Hidden = x.Hidden,
                    BlockAddingElements = x.BlockAddingElements,
                    SettlementModule = x.HrItemSettlementModule,
                    HrComponentId = x.Id,
                    Required = x.Required,
                    NewLine = x.NewLine,
                    SetDefaultValue = x.HrItemDefaultValue,
                    HrComponentParentId = hrData.Element.ElementId,
                    EnablesDependentElements = x.EnablesDependentElements
                }).ToList(),
            };
            // An attachment is linked only when UseAttachment is set. An explicit Id takes
            // priority; otherwise the first definition with exactly the same name is linked
            // through the navigation property. If no name matches, the item has no attachment.
            if (hrData.UseAttachment)
            {
                if(hrData.Attachment.Id is not null)
                {
                    entity.AttachmentDefinitionId = hrData.Attachment.Id;
                }
                else if(!string.IsNullOrWhiteSpace(hrData.Attachment.Name))
                {
                    var attachmentDefinitionEntity = attachmentDefinitions.FirstOrDefault(x => x.Name == hrData.Attachment.Name);
                    entity.AttachmentDefinition = attachmentDefinitionEntity;
                }
            }

            application.HrItems.Add(entity);
        }
    }

    /// <summary>
    /// Diffs group and role visibility by (Id, Type) pairs. Pairs missing from the resource are
    /// marked for deletion through the context, new pairs are added, and pairs present on both
    /// sides are left untouched.
    /// </summary>
    public static void UpdateVisibility(
        this Domain.Application application,
        ApplicationResource resource, IAppDbContext context)
    {
        foreach (var group in application.GroupVisibility)
        {
            if (!resource.GroupVisibility.Any(g => g.Id == group.GroupId && g.Type == group.Type))
            {
                // The entry is marked for deletion through the context rather than removed from
                // the collection being enumerated.
                context.Remove(group);
            }
        }

        foreach (var groupResource in resource.GroupVisibility)
        {
            if (!application.GroupVisibility.Any(g => g.GroupId == groupResource.Id && g.Type == groupResource.Type))
            {
                application.GroupVisibility.Add(new ApplicationGroupVisibility
                {
                    GroupId = groupResource.Id,
                    Type = groupResource.Type
                });
            }
        }

        foreach (var role in application.RoleVisibility)
        {
            if (!resource.RoleVisibility.Any(r => r.Id == role.ApplicationRoleId && r.Type == role.Type))
            {
                context.Remove(role);
            }
        }

        foreach (var roleResource in resource.RoleVisibility)
        {
            if (!application.RoleVisibility.Any(g => g.ApplicationRoleId == roleResource.Id && g.Type == roleResource.Type))
            {
                application.RoleVisibility.Add(new ApplicationRoleVisibility
                {
                    ApplicationRoleId = roleResource.Id,
                    Type = roleResource.Type
                });
            }
        }
    }

    /// <summary>
    /// Replaces the cancel-role rows. It loads the roles for both Id lists, deletes the stored rows
    /// when the application already has an Id, and builds limited rows plus rows with
    /// AllowWithoutLimitations set to true. Ids with no matching role are dropped, and a role in
    /// both lists yields two rows.
    /// </summary>
    public static async Task SetCancelApplicationRoles(
        this Domain.Application application,
        ApplicationResource resource,
        IAppDbContext context)
    {
        var limitedApplicationRoles = await context.ApplicationRoles
            .Where(x => resource.LimitCancelApplicationRolesIds.Contains(x.Id)).ToListAsync();
        var applicationRolesWithoutLimits = await context.ApplicationRoles
            .Where(x => resource.CancelApplicationRolesIds.Contains(x.Id)).ToListAsync();

        // A resource with no Id is a new application, so ApplicationId is left unset on the new
        // rows.
        var exist = resource.Id is not null;

        if (exist)
        {
            // Every stored row for this application is removed from the database, not only those
            // attached to the entity, so the new list fully replaces them.
            var previousCancelApplicationRoles = await context.CancelApplicationRoles
                .Where(x => x.ApplicationId == resource.Id).ToListAsync();
            context.RemoveRange(previousCancelApplicationRoles);
        }    


        var list = !exist ? limitedApplicationRoles.Select(x => new CancelApplicationRole
        {
            RoleId = x.Id,
        }).ToList()
            : limitedApplicationRoles.Select(x => new CancelApplicationRole
            {
                ApplicationId = resource.Id!.Value,
                RoleId = x.Id,
            }).ToList();

        var listWithoutLimits = !exist ? applicationRolesWithoutLimits.Select(x => new CancelApplicationRole
        {
            RoleId = x.Id,
            AllowWithoutLimitations = true,
        }).ToList() : applicationRolesWithoutLimits.Select(x => new CancelApplicationRole
        {
            ApplicationId = resource.Id!.Value,
            RoleId = x.Id,
            AllowWithoutLimitations = true,
        }).ToList();
        // The combined list holds limited rows first, then unrestricted ones.
        list.AddRange(listWithoutLimits);

        application.CancelApplicationRoles = list.Count > 0 ? list : new List<CancelApplicationRole>();
    }

    /// <summary>
    /// Reconciles attachment definitions in three passes: remove those whose Id is absent from the
    /// resources, add those with a null Id, and overwrite those whose Id matches.
    /// </summary>
    public static void SetAttachmentDefinitions(this Domain.Application application, ICollection<AttachmentDefinitionResource> resources)
    {

        foreach (var attachmentDefinition in application.AttachmentDefinitions
            .Where(a => resources.All(r => r.Id != a.Id))
            .ToList())
        {
            // Attachments are detached rather than deleted, so existing files outlive their
            // removed definition.
            foreach (var attachment in attachmentDefinition.Attachments)
                attachment.DefinitionId = null;

            attachmentDefinition.Roles.Clear();
            application.AttachmentDefinitions.Remove(attachmentDefinition);
        }

        var newDefinitions = resources.Where(r => r.Id == null);
        foreach (var resource in newDefinitions)
        {
            application.AttachmentDefinitions.Add(new AttachmentDefinition
            {
                Name = resource.Name,
                Description = resource.Description,
                CloudDir = resource.CloudDir,
                Required = resource.Required,
                Removable = resource.Removable,
                CanUploadOnCreatedApplication = resource.CanUploadOnCreatedApplication,
                Roles = MapRoles(resource).ToList(),
                Size = resource.Size,
                RequireBeforeAccepting = resource.RequireBeforeAccepting
            });
        }

        // An updated definition whose Id is not on the application is skipped.
        var updatedDefinitions = resources.Where(r => r.Id != null);
        foreach (var res in updatedDefinitions)
        {
            var definition = application.AttachmentDefinitions
                .FirstOrDefault(a => res.Id.HasValue && a.Id == res.Id.Value);
            if (definition is null) continue;

            // The old role paths are cleared before the replacement list from MapRoles is
            // assigned, so the order is rebuilt from the resource.
            definition.Roles.Clear();
            definition.Name = res.Name;
            definition.Description = res.Description;
            definition.CloudDir = res.CloudDir;
            definition.Required = res.Required;
            definition.Removable = res.Removable;
            definition.CanUploadOnCreatedApplication = res.CanUploadOnCreatedApplication;
            definition.Roles = MapRoles(res).ToList();
            definition.Size = res.Size;
            definition.RequireBeforeAccepting = res.RequireBeforeAccepting;
        }
    }

    /// <summary>
    /// Copies the resource's DelegationFormatNumber onto every delegation linked through user
    /// applications of this application Id. Null delegations are skipped. It saves immediately and
    /// then reloads the delegation cache.
    /// </summary>
    public static async Task SetDelegationFormatNumber(this Domain.Application application, ApplicationResource applicationResource,
        IAppDbContext context, IDelegationCacheService delegationCache)
    {
        var userApplicationsDelegations = (await context.UserApplications
                .Include(x => x.Delegation)
                .Where(x => x.ApplicationId == applicationResource.Id)
                .Select(x => x.Delegation)
                .ToListAsync())
            .Where(x => x != null)
            .ToList();

        foreach (var item in userApplicationsDelegations)
        {
            item.DelegationFormatNumber = applicationResource.DelegationFormatNumber;
        }

        context.Delegations.UpdateRange(userApplicationsDelegations);
        await context.SaveChangesAsync();
        // The cache is reloaded only after SaveChangesAsync, so it reads the updated numbers.
        await delegationCache.LoadDelegations(context);
    }

    /// <summary>
    /// Compares four settings of this application with each of the given applications:
    /// TimeRequired, AllowPeriodicApplications, PeriodicApplicationOnlyInWorkDays and DateType.
    /// Each mismatch adds one view model, whose ErrorCode is the property name. For example, one
    /// application differing in TimeRequired and DateType yields two entries. The result is always
    /// Success; an empty list means every setting matches.
    /// </summary>
    public static Result<List<MultipleApplicationConfigValidationViewModel>> ValidateMultipleApplicationConfiguration(
        this Domain.Application application, CompanyMinimalInfo[]? companiesInfo,
        IEnumerable<Domain.Application> applications)
    {
        var viewModels = new List<MultipleApplicationConfigValidationViewModel>();
        var failResult = Result.Failure(Array.Empty<string>());
        foreach (var configuration in applications)
        {
            // companiesInfo must contain the company of every application's category, because
            // First throws when no entry matches.
            var companyName = companiesInfo!.First(x => x.Id == configuration.Category.CompanyId).Name;
            var applicationName = configuration.Name;
            if (configuration.TimeRequired != application.TimeRequired)
            {
                failResult.AddError(
                    $"Wniosek z innej firmy o nazwie '{configuration.Name}' nie posiada wspólnego ustawienia dla opcji - Wniosek godzinowy");
                viewModels.Add(new MultipleApplicationConfigValidationViewModel
                { ApplicationName = applicationName, CompanyName = companyName, ErrorCode = nameof(application.TimeRequired)});
            }

            if (configuration.AllowPeriodicApplications != application.AllowPeriodicApplications)
            {
                failResult.AddError(
                    $"Wniosek z innej firmy o nazwie '{configuration.Name}' nie posiada wspólnego ustawienia dla opcji - Pozwalaj na cykliczne składanie wniosku godzinowego");
                viewModels.Add(new MultipleApplicationConfigValidationViewModel
                { ApplicationName = applicationName, CompanyName = companyName, ErrorCode = nameof(application.AllowPeriodicApplications)});
            }

            if (configuration.PeriodicApplicationOnlyInWorkDays != application.PeriodicApplicationOnlyInWorkDays)
            {
                failResult.AddError(
                    $"Wniosek z innej firmy o nazwie '{configuration.Name}' nie posiada wspólnego ustawienia dla opcji - Uwzględniaj tylko dni robocze z zaplanowanymi godzinami (wnioski cykliczne)");
                viewModels.Add(new MultipleApplicationConfigValidationViewModel
                { ApplicationName = applicationName, CompanyName = companyName, ErrorCode = nameof(application.PeriodicApplicationOnlyInWorkDays)});
            }

            if (configuration.DateType != application.DateType)
            {
                failResult.AddError(
                    $"Wniosek z innej firmy o nazwie '{configuration.Name}' nie posiada wspólnego ustawienia w sekcji daty");
                viewModels.Add(new MultipleApplicationConfigValidationViewModel
                { ApplicationName = applicationName, CompanyName = companyName, ErrorCode = nameof(application.DateType)});
            }
        }

        var errorResult = Result.Success(viewModels);
        return viewModels.Count == 0 ? Result<List<MultipleApplicationConfigValidationViewModel>>.Success(new List<MultipleApplicationConfigValidationViewModel>()) : errorResult;
    }

    /// <summary>
    /// Returns true only when the application allows periodic applications, requires a time and the
    /// request carries a period model. endDate is set from that model on every call, whatever the
    /// result, and is null when the model is missing.
    /// </summary>
    public static bool AllowPeriodicHourlyUserApplications(this ApplicationBase application, CreateUserApplicationResource userApplicationResource, out DateOnly? endDate)
    {
        endDate = userApplicationResource.PeriodApplicationModel?.EndOnValue;
        return application.AllowPeriodicApplications && application.TimeRequired && userApplicationResource.PeriodApplicationModel != null;
    }

    /// <summary>
    /// Turns RoleIds into ordered role paths, with Order equal to the 0-based position. For
    /// example, RoleIds [7, 3] gives (7, 0) and (3, 1). The sequence is lazy, so each caller's
    /// ToList produces fresh objects.
    /// </summary>
    private static IEnumerable<AttachmentDefinitionAcceptanceRolePath> MapRoles(AttachmentDefinitionResource resource)
    {
        if (resource.RoleIds.Count == 0) yield break;

        for (int i = 0; i < resource.RoleIds.Count; i++)
        {
            int id = resource.RoleIds[i];
            yield return new AttachmentDefinitionAcceptanceRolePath
            {
                RoleId = id,
                Order = i
            };
        }
    }
}
