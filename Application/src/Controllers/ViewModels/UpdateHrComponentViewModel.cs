/*
 * Request body for editing an HR component: its name and texts, display and number-format
 * switches, value type, rating setup, attributes to add or remove, and role assignments.
 * AddedAttributes, RemovedAttributes and RoleIds are created empty in the constructor, and
 * RatingDescription by its initializer, so all four start non-null unless a caller or deserializer
 * later assigns null.
 */
using Application.Controllers.Resources;
using Domain;
using Domain.Hr;

namespace Application.Controllers.ViewModels;

public class UpdateHrComponentViewModel
{
    public int Id { get; set; }
    public int? HrComponentContactUserApplicationId { get; set; }
    public int? ParentId { get; set; }

    /// <summary>
    /// Name, Description and PrintDescription carry StringValidator; the other string properties
    /// have no validation attribute.
    /// </summary>
    [StringValidator]
    public string Name { get; set; }

    public string Mode { get; set; }

    [StringValidator]
    public string Description { get; set; }

    [StringValidator]
    public string PrintDescription { get; set; }

    public bool SkipRoles { get; set; }
    public bool Procent { get; set; }
    public bool TranslateValues { get; set; }
    public bool Currency { get; set; }
    public string DecimalPipe { get; set; }
    public bool AllowQuickDictElementAdd { get; set; }
    public bool PresentHoursAndMinutes { get; set; }
    public bool Multivalue { get; set; }
    public bool SumMultivalueAmounts { get; set; }
    public bool VisibleInContactList { get; set; }
    public bool VisibleInUserDetails { get; set; }
    public bool ShowDatesInHrData { get; set; }
    public bool DecimalSeparatorSpace { get; set; }
    public string StartDateName { get; set; }
    public string EndDateName { get; set; }
    public ComponentValueType ValueType { get; set; }
    public ICollection<HrComponentModelResource> AddedAttributes { get; set; }
    public ICollection<HrComponentModelResource> RemovedAttributes { get; set; }
    public ICollection<HrComponentModelRoleResource> RoleIds { get; set; }
    /// <summary>
    /// RatingDescription and RatingRange hold the rating setup; the descriptions start as an empty
    /// list.
    /// </summary>
    public IList<string> RatingDescription { get; set; } = [];

    public int RatingRange { get; set; }

    public UpdateHrComponentViewModel()
    {
        AddedAttributes = new List<HrComponentModelResource>();
        RemovedAttributes = new List<HrComponentModelResource>();
        RoleIds = new List<HrComponentModelRoleResource>();
    }
}
