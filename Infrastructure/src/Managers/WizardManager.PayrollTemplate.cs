/*
 * Builds a company's default salary configuration from a fixed template chosen by the company's
 * integrator type, but only if the company has no sections yet. Template sections, columns, rows
 * and elements are copied into new entities with the same nesting. Each row's elements are linked
 * to the company's HR components by matching ERP ids to component element ids. Matched components
 * are also changed in place: they are marked visible and flagged as percentage, currency or
 * neither. All finished sections are added to the context in one call at the end.
 */
using Domain.Enums;
using Application.Core.Solid.WizardEntities;
using Application.Controllers.Resources;
using Microsoft.EntityFrameworkCore;
using System.Threading.Channels;
using lanreRex.Translate;
using Hangfire;
using DevExtreme.AspNet.Data.ResponseModel;
using Application.Core.Solid;
using Domain.SalaryConfigurations;

namespace Infrastructure.Managers;

internal sealed partial class WizardManager : IWizardManager
{
    public async Task CopyPayrollTemplate(Guid companyId)
    {
        // Any existing section means the company is already configured, so the copy runs at most
        // once per company and never merges into existing data.
        if (await _cre.SalaryConfigurationSections.AnyAsync(a => a.CompanyId == companyId))
            return;

        // If no company matches, FirstOrDefaultAsync yields the default integrator type, and the
        // template is built from that.
        var integratorType = await _cre.Companies.Where(x => x.Id == companyId).Select(x => x.IntegratorType)
            .FirstOrDefaultAsync();

        var template = new PayrollTemplateData(integratorType).GetSections();

        var sections = new List<SalaryConfigurationSection>();

        foreach (var el in template)
        {
            var section = new SalaryConfigurationSection
            {
                Order = el.Order,
                Title = el.Title,
                Type = el.Type,
                CompanyId = companyId,
                SubTitle = el.SubTitle
            };

            foreach (var column in el.Columns)
            {
                var dbColumn = new SalaryConfigurationColumn
                {
                    Flex = column.Flex,
                    Order = column.Order,
                };

                foreach (var row in column.Rows)
                {
                    var dbRow = new SalaryConfigurationRow
                    {
                        Discriminator = row.Discriminator,
                        Order = row.Order,
                        Title = row.Title,
                    };

                    // Parent ids are added to this list so that the ParentId lookup further down
                    // can find the parent component in the same loaded list.
                    var elementErpIds = row.Elements.Select(c => c.ErpId).ToList();

                    var parentErpIds = row.Elements
                        .Where(c => c.ParentErpId != null)
                        .Select(c => c.ParentErpId!.Value)
                        .ToList();

                    elementErpIds.AddRange(parentErpIds);

                    // One query per row loads only this company's components whose element id
                    // matches an element id or parent id used in the row.
                    var components = await _cre
                        .HrComponents
                        .Where(c => c.CompanyId == companyId)
                        .Where(c => c.ElementId != null)
                        .Where(c => elementErpIds.Contains(c.ElementId.Value))
                        .ToListAsync();

                    // These names are compared after trimming, as whole-string matches that ignore
                    // case; a component with one of these names gets neither the percentage flag
                    // nor the currency flag.
                    HashSet<string> nonEmployees = new HashSet<string>
                    {
                        "PESEL",
                        "kasa chorych / NFZ",
                        "wymiar czasu pracy",
                        "Urząd Skarbowy",
                        "nazwa pełna",
                        "tytuł ubezpieczenia",
                        "NIP firmy",
                        "RAZEM",
                        "nazwa banku",
                        "numer konta"
                    };

                    // Unlike the set above, these are matched as substrings and with ordinal,
                    // case-sensitive comparison.
                    var containsPhrase = new List<string>()
                    {
                        "liczba"
                    };

                    // Elements with these ERP ids also get neither flag, whatever their component
                    // is named.
                    var logic = new HashSet<int>
                    {
                        150003,
                        150155,
                        150157,
                        150156,
                        150154,
                        150153,
                        100021,
                        100022,
                        150169,
                        150017,
                        150007,
                        150229,
                        150258,
                        150220,
                        150008,
                        150271,
                        150005,
                        150006,
                        150225,
                        150132,
                        150004,
                        150254,
                        150267,
                        150109,
                        150238,
                        150138,
                        150096,
                        150093,
                        150117,
                    };

                    foreach (var element in row.Elements)
                    {
                        // Elements of the four plain value types can stand without a component;
                        // every other type needs a matching component.
                        var isComponentElement = element.Type is not (SalaryConfigurationRowElementType.STRING
                        or SalaryConfigurationRowElementType.RATE
                        or SalaryConfigurationRowElementType.TEXT
                        or SalaryConfigurationRowElementType.VALUE);

                        var component = components.FirstOrDefault(c => c.ElementId == element.ErpId);

                        // A component-type element with no matching component in this company is
                        // left out of the row rather than saved without a link.
                        if (component == null && isComponentElement)
                        {
                            continue;
                        }

                        // The fallback name only feeds the check below; when there is no
                        // component, nothing later reads the result.
                        var elName = component?.Name.Trim() ?? "Pracownik";

                        // True when the element must carry no unit, through an exact name match, a
                        // substring match or a listed ERP id.
                        var log =
                            nonEmployees.Any(word => word.Equals(elName, StringComparison.InvariantCultureIgnoreCase)) ||
                            containsPhrase.Any(phrase => elName.Contains(phrase)) ||
                            logic.Contains(element.ErpId);

                        if (component != null)
                        {
                            component.VisibleInContactList = true;
                            component.VisibleInUserDetails = true;

                            if (!log)
                            {
                                // The untrimmed name decides the flag; for example, a name "Bonus
                                // %" that is not on either list gives Procent true and Currency
                                // false, while any other unlisted name gives Currency true.
                                if (component.Name.Contains("%") || component.Name.Contains("procent"))
                                {
                                    component.Procent = true;
                                    component.Currency = false;
                                }
                                else
                                {
                                    component.Currency = true;
                                    component.Procent = false;
                                }
                            }
                            else
                            {
                                component.Procent = false;
                                component.Currency = false;
                            }
                        }

                        // component! is non-null here for component types, because such elements
                        // without a component were skipped above. Plain value types get no
                        // component link even when a component matched. ParentId stays null when
                        // the parent's component was not loaded.
                        var erp = new SalaryConfigurationRowElement
                        {
                            Flex = element.Flex,
                            Order = element.Order,
                            Type = element.Type,
                            CalculateType = element.CalculateType,
                            HideZeroValues = element.HideZeroValues,
                            HrComponentId = isComponentElement
                                ? component!.Id
                                : null,
                            ParentId =
                                element.ParentErpId == null
                                    ? null
                                    : components.FirstOrDefault(c => c.ElementId == element.ParentErpId)?.Id,
                        };
                        dbRow.Elements.Add(erp);
                    }

                    dbColumn.Rows.Add(dbRow);
                }

                section.Columns.Add(dbColumn);
            }

            sections.Add(section);
        }

        // Queues the whole section graph on the context; columns, rows and elements go in through
        // the navigation collections.
        await _cre.SalaryConfigurationSections.AddRangeAsync(sections);
    }
}
