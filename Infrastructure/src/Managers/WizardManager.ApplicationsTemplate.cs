/*
 * Builds the application templates offered for a wizard, grouped by category, and flags those the
 * wizard's company already has. It reads the wizard's company and integrator type, loads that
 * company's application names, picks the template set for the integrator type, then orders, groups
 * and flags templates by name.
 */
using Application.Core.Solid.WizardEntities;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Managers;

internal sealed partial class WizardManager : IWizardManager
{
    public async Task<IEnumerable<GroupedTemplateDto>> GetWizardApplicationsTemplate(int wizardId)
    {
        // Throws WizardNotFoundException when no wizard has the given id.
        var wizard = await cre.Wizards
                             .Select(c => new { c.Id, c.CompanyId, c.Company.IntegratorType })
                             .FirstOrDefaultAsync(c => c.Id == wizardId) ??
                     throw new WizardNotFoundException();

        // Applications in the category with this exact name are left out, so a template sharing a
        // name with one of them is not flagged as existing.
        var applicationsFromDb = await cre.Applications.Where(c => c.Category.CompanyId == wizard.CompanyId)
                                          .Where(c => c.Category.Name != "Wydarzenie z ERP")
                                          .Select(c => new { CategoryName = c.Category.Name, ApplicationName = c.Name })
                                          .ToListAsync();

        // Any integrator type other than these two throws ArgumentOutOfRangeException.
        var templates = wizard.IntegratorType switch
        {
            IntegratorType.Default => ApplicationTemplatesData.GetApplications(),
            IntegratorType.LorvomexR2P => ApplicationTemplatesData.GetR2PApplications(),
            _                                   => throw new ArgumentOutOfRangeException()
        };

        // Matching is by exact name across all categories.
        var existingTemplateNames = templates
                                   .Where(c => applicationsFromDb.Any(a => a.ApplicationName == c.Name))
                                   .Select(c => c.Name)
                                   .ToList();

        // Sorting before GroupBy keeps groups in order of first appearance and each group's
        // templates in Order sequence.
        return templates
                    .OrderBy(c => c.CategoryOrder)
                    .ThenBy(c => c.Order)
                    .Select(c => new
                    {
                        c.ErpId,
                        c.Name,
                        c.Category
                    })
                    .GroupBy(c => c.Category)
                    .Select(c => new GroupedTemplateDto
                    {
                        CategoryName = c.Key,
                        Templates = c.Select(x => new ApplicationTemplateDto
                                     {
                                         ErpId        = x.ErpId,
                                         Name         = x.Name,
                                         AlreadyExist = existingTemplateNames.Contains(x.Name)
                                     }
                                    )
                    });
    }
}
