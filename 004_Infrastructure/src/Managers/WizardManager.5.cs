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

        // A template counts as in use if any company contact has the same element name, or if its
        // group name matches a contact's group name, ignoring case. So one contact in a group
        // marks every template in that group as active.
        var existingTemplateElements = templates
            .Where(c => elementsFromDb.Exists(x => x.ElementName == c.Name || c.GroupName.ToLower() == x.GroupName.ToLower()))
            .Select(c => c.ElementId)
            .ToList();

        // Sorting before GroupBy sets the group order, because LINQ to Objects GroupBy keeps
        // groups in the order their keys first appear.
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
        // A null element id returns null without querying.
        if (elementId == null)
        {
            return null;
        }

        var contact = await _context.HrComponents
            .Select(c => new { c.CompanyId, c.ElementId, c.Id })
            .FirstOrDefaultAsync(c => c.CompanyId == companyId && c.ElementId == elementId);

        // Null when the company has no component with this element id.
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

        // Only the first active licence is read. If there is none, the result is null rather than
        // an error.
        var license = wizard.Licenses.FirstOrDefault(c => c.IsActive);

        if (license == null)
        {
            return null;
        }

        // The stored licence file must be decrypted before its fields can be read. The expiry date
        // is returned as a Unix timestamp.
        var xmlData = Domain.Helpers.LicenseHelper.DecryptAndDeserialize(license.File);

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
    {
        var wizard = await _context.Wizards
            .Select(c => new
            {
                c.Id,
                c.StructureJson,
                c.CompanyId
            })
            .FirstOrDefaultAsync(c => c.Id == wizardId);

        if (wizard == null)
        {
            throw new WizardNotFoundException();
        }

        // Stored JSON is used only when it is longer than 100 characters. Shorter or empty text
        // falls through to the structure tables.
        if (!string.IsNullOrEmpty(wizard.StructureJson) && wizard.StructureJson.Length > 100)
        {
            List<WizardStructureGroupDto>? json;

            try
            {
                json = JsonSerializer.Deserialize<List<WizardStructureGroupDto>>(wizard.StructureJson);
            }
            catch (JsonException _)
            {
                throw new InvalidWizardStructureFormatException();
            }

            // A literal "null" or "[]" parses without error but is still rejected as an invalid
            // format.
            if (json == null || json.Count == 0)
            {
                throw new InvalidWizardStructureFormatException();
            }

            // Only entries flagged IsDepartment are counted. For example, departments with 3 and 5
            // users plus one non-department entry give Counter 8 and DepartmentCounter 2.
            var tmp = json.SelectMany(c => c.Departments);

            return new WizardStructureDto
            {
                Companies = _mapper.Map<List<CompanyDto>>(json),
                Counter = tmp.Where(c => c.IsDepartment).Sum(c => c.UserCounter),
                DepartmentCounter = tmp.Where(c => c.IsDepartment).Count()
            };
        }

        var companies = await _mapper.ProjectTo<CompanyDto>(_context.Structure
            .Where(c => c.Company.Id == wizard.CompanyId)
            .OrderBy(c => c.CompanyOrder))
            .ToListAsync();

        var users = await _context.Structure
            .Where(c => c.Company.Id == wizard.CompanyId)
            .Select(c => new { c.IsSelected, c.IsDepartment, c.UserCounter, c.Name, c.Email, c.Phone, c.Path })
            .ToListAsync();

        var hrContacts = (await _context.HrComponents
            .Where(c => c.AdPath != null && c.CompanyId == wizard.CompanyId)
            .Select(c => new { c.Name, c.AdPath, c.Phone, c.Email })
            .ToListAsync())
            .Select(c => new
            {
                Name = c.ElementName,
                Path = NormalizedPath(c.AdPath ?? throw new InvalidOperationException()),
                Phone = c.Phone,
                c.Email
            })
            .ToList();

        // This sequence is lazy, but the initializer below sets Counter and DepartmentCounter
        // before Companies. Both totals therefore come from the projected departments, before
        // their groups are rebuilt from the users.
        var tmp2 = companies.SelectMany(c => c.Groups.SelectMany(g => g.Departments));

        return new WizardStructureDto
        {
            Counter = tmp2.Where(c => c.IsDepartment).Sum(c => c.UserCounter),
            DepartmentCounter = tmp2.Where(c => c.IsDepartment).Count(),
            Companies = companies
                .Select(company =>
                {
                    company.Groups = company.Groups
                        .Select(group =>
                        {
                            // Departments are rebuilt by prefix match on the path. A user row
                            // under nested search paths lands in every matching group.
                            group.Departments = users
                                .Where(u => u.Path.StartsWith(group.SearchPath))
                                .Select(user =>
                                {
                                    // The first HR contact with the same normalized path wins. Its
                                    // non-empty name, email and phone replace the user's values
                                    // field by field.
                                    var hrContact = hrContacts
                                        .FirstOrDefault(x => x.Path == NormalizedPath(user.Path));

                                    return new WizardStructureDepartmentDto
                                    {
                                        IsDepartment = user.IsDepartment,
                                        IsSelected = user.IsSelected,
                                        Name = !string.IsNullOrEmpty(hrContact?.Name) ? hrContact.Name : user.Name,
                                        Email = !string.IsNullOrEmpty(hrContact?.Email) ? hrContact.Email : user.Email,
                                        Phone = !string.IsNullOrEmpty(hrContact?.Phone) ? hrContact.Phone : user.Phone,
                                        UserPath = user.Path,
                                        UserCounter = user.UserCounter
                                    };
                                })
                                .ToList();

                            return group;
                        })
                        .Where(c => c.Departments.Count != 0)
                        .ToList();

                    return company;
                })
                .Where(c => c.Groups.Count != 0)
                .ToList()
        };
    }

    /// <summary>
    /// Compares directory paths regardless of case and of spaces around their commas.
    /// </summary>
    private static string NormalizedPath(string path)
        => string.Join(',', path.Split(',').Select(part => part.Trim())).ToUpperInvariant();
}
