/*
 * Company-owned definition of an HR field: its value type, display and formatting switches,
 * optional dictionary, roles, rating descriptions and export settings. Type makes a model an
 * element, an attribute or a grouped element. A grouped element's Attributes holds
 * HrAttributeToElement links to its attribute models, each carrying an Lp value.
 * HrComponentVirtualModel derives from this class and builds copies of a model, and
 * HrComponentContact places a model at an ordered position.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Helpers;
using Domain.Hr;
using Domain.HrComponents;
using lanreRex.Translate.Attributes;

namespace Domain;

public class HrComponentModel : BaseEntity, IHrComponentModel
{
    public int? ElementId { get; set; }

    [Required]
    [AutoTranslate]
    public string Name { get; set; }

    public string? Mode { get; set; }

    public bool SkipRoles { get; set; }

    [AutoTranslate]
    public string? Description { get; set; }

    public string? PrintDescription { get; set; }

    public int? DictionaryId { get; set; }

    /// <summary>
    ///     Określa czy element może przechować wiele wartości
    /// </summary>
    public bool Multivalue { get; set; }

    public bool SumMultivalueAmounts { get; set; }

    /// <summary>
    /// Defaults to true, and HrComponentVirtualModel.Create forces true on every virtual copy
    /// whatever the base holds.
    /// </summary>
    public bool IsEditable { get; set; } = true;

    /// <summary>
    ///     Jeżeli true - uniemożliwia dodawanie nowych wartosći słownikowych przez i.u.p.
    ///     Wykorzystywane przy edytowalnym słowniku
    /// </summary>
    public bool DisallowAddNewValues { get; set; }

    public ComponentValueType ValueType { get; set; }

    public bool Currency { get; set; } = false;

    public bool Procent { get; set; }

    public bool PresentHoursAndMinutes { get; set; }

    public string? DecimalPipe { get; set; }

    public bool TranslateValues { get; set; }

    public bool VisibleInContactList { get; set; }

    public bool AllowQuickDictElementAdd { get; set; }

    public bool VisibleInUserDetails { get; set; }
    public bool ShowDatesInHrData { get; set; }

    public bool DecimalSeparatorSpace { get; set; }

    public int? HrComponentDictionaryId { get; set; }

    public string? StartDateName { get; set; }

    public string? EndDateName { get; set; }

    public HrComponentDictionary HrComponentDictionary { get; set; }
    /// <summary>
    /// CompanyId and Company are init-only, so a model cannot be moved to another company after
    /// construction.
    /// </summary>
    public Company Company { get; init; }
    public Guid CompanyId { get; init; }

    public HrComponentContact? HrComponentContact { get; set; }
    public ICollection<HrComponentUser> HrComponentContactUsers { get; set; } = new List<HrComponentUser>();

    public HrComponentType Type { get; set; }

    /// <summary>
    /// Holds the links in which this model is the grouped element; HrComponentVirtualModel.Create
    /// walks them to build virtual attributes with the same Lp values.
    /// </summary>
    public ICollection<HrAttributeToElement> Attributes { get; set; } = new List<HrAttributeToElement>();
    public ICollection<HrAttributeToElement> Parents { get; set; } = new List<HrAttributeToElement>();

    public ICollection<ApplicationRoleHrComponentModel> Roles { get; set; } = new List<ApplicationRoleHrComponentModel>();

    public MxKdTypElementu? MxKdType { get; set; }

    public ICollection<HrComponentRatingDescription> RatingDescriptions { get; set; } =  new List<HrComponentRatingDescription>();

    public int RatingRange { get; set; }

    public ICollection<HrComponentVirtualModel> VirtualModels { get; set; } = new List<HrComponentVirtualModel>();

    public HrComponentModelExportConfiguration ExportConfiguration { get; set; }

    public HrComponentModel()
    {
    }

    /// <summary>
    /// Builds a Napis-typed element that is visible in contact lists and user details, reusing the
    /// given name as description and print description. HrEventDefinition.CreateHrComponentModel
    /// calls it and then sets ElementId.
    /// </summary>
    public HrComponentModel(Guid companyId, string elName) : this()
    {
        CompanyId = companyId;
        Name = elName;
        Description = elName;
        PrintDescription = elName;
        Type = HrComponentType.Element;
        ValueType = ComponentValueType.Napis;
        VisibleInContactList = true;
        VisibleInUserDetails = true;
    }

    /// <summary>
    /// Models made by HrEventDefinition.CreateHrComponentModel set ElementId and so are not custom.
    /// </summary>
    public bool IsCustomElement()
    {
        return !ElementId.HasValue;
    }

    public string? AdPath { get; set; }
    public int? ModelId { get; set; }
    public short Order { get; set; }
    public int? ParentId { get; set; }

    public string? Phone { get; set; }
    public string? Email { get; set; }

    /// <summary>
    /// Not persisted; it returns Name unchanged, with no parent names joined in.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string FullPath => Name;
}
