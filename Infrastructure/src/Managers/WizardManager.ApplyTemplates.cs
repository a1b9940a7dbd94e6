/*
 * Applies a list of template resources to a wizard's company by creating or updating its
 * applications. For each resource it resolves application templates by the company's integrator
 * type, gets or creates a category named after the resource, then matches each template to an
 * existing application or adds a new one. Matched or new applications receive the template's
 * settings, HR model ids, event subtype and rebuilt acceptance queue and role path. Roles are
 * loaded once, before the loop, and `crp.CompleteAsync` runs once after every resource has been
 * handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core.Solid.WizardEntities;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Managers
{
    internal sealed partial class WizardManager : Application.Core.Solid.WizardEntities.IWizardManager
    {
        public async Task ApplyTemplates(int wizardId, List<TemplateResource> templateResources)
        {
            // Captured before any work so the single `CompleteAsync` call at the end receives the
            // time the run started.
            var startDate = DateTime.Now;
            var wizard = await cre.Wizards
                .Include(x => x.Company)
                .FirstOrDefaultAsync(x => x.Id == wizardId);

            ThrowIfWizardIsNull(wizard);

            // Runs before `GetRoles` so the loaded role list includes these roles when acceptance
            // role names are resolved.
            await CreateDefaultRolesIfNotExists(wizard.CompanyId);

            var roles = await GetRoles(wizard.CompanyId);

            foreach (var templateResource in templateResources)
            {
                // Any integrator type other than the two handled throws, stopping the run before
                // `CompleteAsync` is reached.
                var applicationTemplates = wizard.Company.IntegratorType switch
                {
                    IntegratorType.Default =>
                        ApplicationTemplatesData.GetApplications(templateResource.ChildrenIds),
                    IntegratorType.LorvomexR2P =>
                        ApplicationTemplatesData.GetR2PApplications(templateResource.ChildrenIds),
                    _ => throw new ArgumentOutOfRangeException()
                };

                // A resource that yields no templates is skipped, so no category is looked up or
                // created for it.
                if (applicationTemplates.Count == 0)
                    continue;

                var existItems = await GetApplicationsByErpId(templateResource.ChildrenIds, wizard.CompanyId);

                // The whole group shares one category, whose order comes from the first template
                // alone.
                var firstTemplate = applicationTemplates.First();

                var category = await GetOrCreateCategoryIfNotExists(templateResource.Name, firstTemplate.CategoryOrder,
                    wizard.CompanyId);

                foreach (var template in applicationTemplates)
                {
                    Domain.Application application;

                    // Templates with a positive `ErpId` are matched through the dictionary fetched
                    // for this resource; the others are searched among all applications in the
                    // company's categories.
                    if (template.ErpId > 0)
                    {
                        if (!existItems.TryGetValue(template.ErpId, out application))
                        {
                            application = new Domain.Application
                            {
                                CategoryId = category.Id,
                                Category = category,
                                Name = template.Name
                            };

                            await cre.Applications.AddAsync(application);
                        }
                    }

                    else
                    {
                        var applications = cre.Applications
                            .Include(c => c.AcceptanceQueue)
                            .Include(c => c.AcceptanceRolePath)
                            .Include(c => c.Category)
                            .Include(c => c.HrEventDefinition)
                            .Where(x => x.Category.CompanyId == wizard.CompanyId);

                        // With a predefined type set, the name is ignored: a template named "X"
                        // with a type matches an existing application of that type whatever its
                        // name.
                        application = template.PredefinedApplicationType == null
                            ? await applications.FirstOrDefaultAsync(a => a.Name == template.Name)
                            : await applications.FirstOrDefaultAsync(a =>
                                a.PredefinedApplicationType == template.PredefinedApplicationType.Value);

                        if (application == null)
                        {
                            application = new Domain.Application
                            {
                                CategoryId = category.Id,
                                Category = category, 
                                Name = template.Name
                            };

                            await cre.Applications.AddAsync(application);
                        }
                    }

                    WizardMapper.ApplyUpdate(application, template);
                    // Set after the mapper, so an existing application found in another category
                    // is moved into this resource's category.
                    application.CategoryId = category.Id;
                    application.Category = category;
                    application.VacationBalanceId =
                        await GetHrModelId(wizard.CompanyId, template.ErpVacationBalanceId);

                    application.VacationBalanceParentId =
                        await GetHrModelId(wizard.CompanyId, template.ErpVacationBalanceParentId);

                    // The existing entries are cleared before whole new lists are assigned below,
                    // rather than being merged with them.
                    application.AcceptanceQueue.Clear();
                    application.AcceptanceRolePath.Clear();
                    application.R2EventSubType = template.R2EventTypeSubtype;

                    // Entries are ordered by `Order` before they are projected, so each list
                    // follows the template's `Order` values and not the template's list order.
                    application.AcceptanceQueue = template.AcceptanceQueue
                        .OrderBy(c => c.Order).Select(r => new ApplicationAcceptanceQueue { Order = r.Order, Type = r.Type }).ToList();

                    application.AcceptanceRolePath = template.AcceptanceRoleQueue
                        .OrderBy(c => c.Order)
                        .Select(r => new ApplicationAcceptanceRolePath
                        {
                            Order = r.Order, 
                            RoleId = roles.Find(p => p.Name.Equals(r.RoleName))?.Id ?? 0
                        })
                        .ToList();
                }
            }
            // Runs once, after all resources and templates have been processed.
            await crp.CompleteAsync(startDate, new[] { default(CacheType) });
        }
    }
}
