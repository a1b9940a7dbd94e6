/*
 * Builds HR component models and merges dictionary elements imported from the ERP into a
 * component's dictionary. The merge treats ERP-linked values as owned by the import: all are
 * hidden first, and only those present in the import are shown again. Manually added values that
 * clash with an imported element by name are hidden.
 */
using Application.Controllers.Resources;
using Domain;
using Domain.Hr;

namespace Application.DomainExtensions;

public static class HrComponentModelExtensions
{
    /// <summary>
    /// An empty import returns early unless the component's ValueType is Slownik. For Slownik, an
    /// empty import still runs and hides every ERP-linked value. A missing dictionary is created
    /// under the component's name.
    /// </summary>
    public static void UpdateDictionaryValues(this HrComponentModel component, ICollection<HrComponentImportDictionaryElement> elements)
    {
        if (elements.Count == 0 && component.ValueType != ComponentValueType.Slownik)
        {
            return;
        }
        component.HrComponentDictionary ??= new HrComponentDictionary
        {
            Name = component.Name
        };

        foreach (var element in elements)
        {
           // Elements are trimmed before the name comparisons below.
           element.Trim();
        }

        // Hiding every ERP-linked value first means values absent from this import stay hidden
        // rather than being deleted.
        foreach (var toHideElement in component.HrComponentDictionary.Values.Where(c => c.ErpId.HasValue))
        {
            toHideElement.Hide = true;
        }

        foreach (var element in elements)
        {

            var findElement = component.HrComponentDictionary.Values
                .FirstOrDefault(c => c.ErpId == element.IdERP);

            // A value without an ErpId holding the same name would duplicate the imported one, so
            // it is hidden.
            var findAnotherElementWithSameName = component.HrComponentDictionary.Values
                .FirstOrDefault(c => c.Value == element.ElementName && !c.ErpId.HasValue);

            if (findAnotherElementWithSameName != null)
            {
                findAnotherElementWithSameName.Hide = true;
            }
            
            // Matching is by ErpId against IdERP. A match is shown again with its name and
            // shortcut refreshed; otherwise a new ERP-linked value is added.
            if (findElement == null)
            {
                component.HrComponentDictionary.Values.Add(new HrComponentDictionaryValue
                {
                    Value = element.ElementName,
                    ElementShortcut = element.ElementShortcut,
                    ErpId = element.IdERP
                });
            }
            else
            {
                findElement.Hide = false;
                findElement.Value = element.ElementName;
                findElement.ElementShortcut = element.ElementShortcut;
            }
        }
    }

    /// <summary>
    /// new Guid throws FormatException when companyId is not a valid GUID string. Null rating
    /// descriptions become empty strings.
    /// </summary>
    public static HrComponentModel Create(CreateHrComponentViewModel model, string companyId, HrComponentDictionary dictionary = null)
    {
        var component = new HrComponentModel
        {
            CompanyId = new Guid(companyId),
            Description = model.Description,
            Name = model.Name,
            PrintDescription = model.PrintDescription,
            Type = model.Type,
            HrComponentDictionary = dictionary,
            TranslateValues = model.TranslateValues,
            VisibleInContactList = model.VisibleInContactList,
            VisibleInUserDetails = model.VisibleInUserDetails,
            ValueType = model.ValueType,
            Multivalue = model.Multivalue,
            SumMultivalueAmounts = model.SumMultivalueAmounts,
            Currency = model.Currency,
            AllowQuickDictElementAdd = model.AllowQuickDictElementAdd,
            PresentHoursAndMinutes = model.PresentHoursAndMinutes,
            DecimalPipe = model.DecimalPipe,
            SkipRoles = model.SkipRoles,
            Procent = model.Procent,
            ElementId = model.ElementId,
            RatingRange = model.RatingRange,
            ShowDatesInHrData = model.ShowDatesInHrData,
            DecimalSeparatorSpace = model.DecimalSeparatorSpace,
            StartDateName = model.StartDateName,
            EndDateName = model.EndDateName,
            Mode = model.Mode,
            RatingDescriptions = model.RatingDescription.Select(x => new HrComponentRatingDescription
            {
                Description = x ?? "",
            }).ToList(),
        };
        // Only an ElementCounterGroup that names a grouped component gets a parent link to that
        // component.
        if (model.Type == HrComponentType.ElementCounterGroup)
        {
            if (model.GroupedComponentId.HasValue)
            {
                var elementToElement = new HrAttributeToElement { GroupedElementId = model.GroupedComponentId.Value };
                component.Parents.Add(elementToElement);
            }
        }

        return component;
    }
}
