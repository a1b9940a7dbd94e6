/*
 * Derived copy of an HrComponentModel that keeps a reference and a key to its base. Create copies
 * the base's settings into a new company-owned model. For a grouped element, it recursively builds
 * virtual attributes linked with the same Lp values. Update refreshes the settings from a view
 * model. Both record HrComponentVirtualCreatedEvent domain events.
 */
using System.Diagnostics.CodeAnalysis;
using Domain.HrComponents;

namespace Domain;

public class HrComponentVirtualModel : HrComponentModel
{
    public HrComponentModel? Base { get; init; }
    public int BaseId { get; init; }
    public int? AttributeParentId { get; init; }

    [SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
    public static HrComponentVirtualModel Create(HrComponentModel baseModel, Guid companyId,
        int? baseAttributeParentId = null, HrComponentVirtualModel? groupedVirtualComponent = null)
    {
        // An attribute needs a parent: either the grouped virtual component passed by the
        // recursive call, or an explicit baseAttributeParentId.
        if (baseModel.Type == HrComponentType.Attribute && groupedVirtualComponent is null &&
            !baseAttributeParentId.HasValue)
        {
            throw new InvalidOperationException("Attribute parent id is required when virtual component is attribute");
        }

        // Dictionary ids, ElementId, visibility switches, rating range and export configuration
        // are not copied. IsEditable is forced to true, and the name gets a fixed suffix.
        var virtualComponent = new HrComponentVirtualModel
        {
            CompanyId = companyId,
            Base = baseModel,
            BaseId = baseModel.Id,
            IsEditable = true,
            Name = baseModel.Name + " - wirtualny",
            SkipRoles = baseModel.SkipRoles,
            Description = baseModel.Description,
            PrintDescription = baseModel.PrintDescription,
            Type = baseModel.Type,
            TranslateValues = baseModel.TranslateValues,
            PresentHoursAndMinutes = baseModel.PresentHoursAndMinutes,
            Procent = baseModel.Procent,
            Mode = baseModel.Mode,
            MxKdType = baseModel.MxKdType,
            DecimalPipe = baseModel.DecimalPipe,
            Currency = baseModel.Currency,
            SumMultivalueAmounts = baseModel.SumMultivalueAmounts,
            Multivalue = baseModel.Multivalue,
            ValueType = baseModel.ValueType,
            AttributeParentId = baseAttributeParentId,
        };

        if (baseModel.Type == HrComponentType.GroupedElement)
        {
            foreach (var baseAttribute in baseModel.Attributes)
            {
                // Each attribute gets the base grouped element's Id as its parent id and this new
                // component as its group. For example, a base with links of Lp 1 and 2 yields two
                // virtual attributes and two links with those Lp values.
                var virtualAttributeModel = Create(baseAttribute.Attribute, companyId, 
                    baseModel.Id, groupedVirtualComponent: virtualComponent);

                virtualComponent!.Attributes.Add(new HrAttributeToElement
                {
                    Attribute = virtualAttributeModel,
                    GroupedElement = virtualComponent,
                    Lp = baseAttribute.Lp
                });
            }
        }
        else
        {
            // Only non-grouped components raise the event. An attribute built here passes its
            // grouped virtual component, and a standalone component passes null, so a grouped
            // element yields one event per attribute.
            virtualComponent.AddDomainEvent(new HrComponentVirtualCreatedEvent(virtualComponent, groupedVirtualComponent));
        }

        return virtualComponent;
    }

    /// <summary>
    /// Copies a subset of settings, leaving ValueType, MxKdType and IsEditable as they were, and
    /// raises the created event again with no group.
    /// </summary>
    public void Update(CreateHrComponentViewModel model)
    {
        Name = model.Name;
        SkipRoles = model.SkipRoles;
        Description = model.Description;
        PrintDescription = model.PrintDescription;
        Type = model.Type;
        TranslateValues = model.TranslateValues;
        PresentHoursAndMinutes = model.PresentHoursAndMinutes;
        Procent = model.Procent;
        Mode = model.Mode;
        DecimalPipe = model.DecimalPipe;
        Currency = model.Currency;
        SumMultivalueAmounts = model.SumMultivalueAmounts;
        Multivalue = model.Multivalue;

        AddDomainEvent(new HrComponentVirtualCreatedEvent(this, null));
    }
}
