/*
 * Answers the wizard's reads of HR templates, HR element ids, the company license and the
 * structure, all through the shared `_context`. Template listing loads the HR contacts stored for
 * the wizard's company and checks them against the built-in catalogue from `HrTemplateData`. It
 * returns the whole catalogue grouped by group name, with matching elements flagged active.
 * License reading decrypts the company's first active license into a DTO, and structure reading
 * hands off to `GetWizardStructure`.
 */
using Application.Core.Solid.WizardEntities;
using AutoMapper;
using Domain;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Persistence;
using System.Text.Json;

namespace Infrastructure.Managers;

internal sealed partial class WizardManager : IWizardManager
{
    public async Task<IEnumerable<GroupedTemplateDto>> GetHrTemplates(int wizardId)
    {
        // Only the id and company id are projected, because the company id is all that is needed
        // to scope the contact query below.
        var wizard = await _context.Wizards
            .Select(c => new { c.Id, c.CompanyId })
            .FirstOrDefaultAsync(c => c.Id == wizardId);

        if (wizard == null)
        {
            throw new WizardNotFoundException();
        }

        var elementsFromDb = await _context.HrComponentContact
            .Where(c => c.HrComponentContactGroup.CompanyId == wizard.CompanyId)
            .Select(c =>
                new
                {
                    GroupName = c.HrComponentContactGroup.Name,
                    ElementName = c.HrComponentModel.Name,
                    ElementId = c.HrComponentModel.ElementId
                })
            .ToListAsync();

        var templates = HrTemplateData.GetHrTemplates();

        // A template counts as present when any stored contact has the same element name, compared
        // case-sensitively, or the same group name ignoring case. A single group-name match
        // therefore activates every template in that group.
        var existingTemplateElements = templates
            .Where(c => elementsFromDb.Exists(x => x.ElementName == c.Name || c.GroupName.ToLower() == x.GroupName.ToLower()))
            .Select(c => c.ElementId)
            .ToList();

        // Sorting before `GroupBy` orders the groups by the lowest `GroupOrder` among their
        // members, since LINQ to Objects keeps first-occurrence order.
        return templates
            .OrderBy(c => c.GroupOrder)
            .Select(c => new
            {
                c.ElementId,
                c.Name,
                c.GroupName
            })
            .GroupBy(c => c.GroupName)
            .Select(c => new GroupedTemplateDto
            {
                GroupName = c.Key,
                Elements = c.Select(x => new TemplateElementDto
                {
                    ElementId = x.ElementId,
                    Name = x.Name,
                    IsActive = existingTemplateElements.Contains(x.ElementId)
                })
                .ToList()
            });
    }

    public async Task<int?> GetElementId(Guid companyId, int? elementId)
    {
        // A null element id returns null without querying the database.
        if (elementId == null)
        {
            return null;
        }

        // Yields the `HrComponents` row id for this company and element id, or null when no row
        // matches.
        var contact = await _context.HrComponents
            .Select(c => new { c.CompanyId, c.ElementId, c.Id })
            .FirstOrDefaultAsync(c => c.CompanyId == companyId && c.ElementId == elementId);

        return contact?.Id;
    }

    public async Task<WizardLicenseDto?> GetLicense(int id)
    {
        var wizard = await _context.Wizards
            .Select(c => new
            {
                c.Id,
                Licenses = c.Company
                    .Licenses
                    .Select(l => new { l.File, l.IsActive })
                    .ToList()
            })
            .FirstOrDefaultAsync(c => c.Id == id);

        if (wizard == null)
        {
            throw new WizardNotFoundException();
        }

        // A missing wizard throws, but a company with no active license yields null.
        var license = wizard.Licenses.FirstOrDefault(c => c.IsActive);

        if (license == null)
        {
            return null;
        }

        var xmlData = Domain.Helpers.LicenseHelper.DecryptAndDeserialize(license.File);

        // The expiry date is returned as a Unix timestamp.
        return new WizardLicenseDto
        {
            SerialLE = xmlData.SerialLE,
            Counter = xmlData.Counter,
            Nip = xmlData.Nip,
            ExpireDate = xmlData.ExpireDate.ToUnixTimestamp(),
            SerialERP = xmlData.SerialERP,
            Company = xmlData.Company
        };
    }

    public async Task<WizardStructureDto?> GetStructure(int wizardId)
        => await GetWizardStructure(wizardId);

    /// <summary>
    /// Compares directory paths regardless of case and of spaces around their commas.
    /// </summary>
    private static string NormalizedPath(string path)
        => string.Join(',', path.Split(',').Select(part => part.Trim())).ToUpperInvariant();
}
