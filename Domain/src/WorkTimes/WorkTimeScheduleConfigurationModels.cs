/*
 * Describes a company's work-time schedule setup: which HR components make up the schedule
 * entries, the default component pair for card-reader input, and the readers themselves.
 * Restrictions form a tree, from named patterns down to projects, work types and nested
 * attributes. Each level refers to its parent by id and reference and to a dictionary value.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.WorkTimes;

public class WorkTimeScheduleConfiguration
{
    public int Id { get; init; }

    public Guid CompanyId { get; init; }
    public Company Company { get; set; }

    public int? CardReaderDefaultValueId { get; set; }
    public HrComponentModel CardReaderDefaultValue { get; set; }
    public int? CardReaderDefaultValueParentId { get; set; }
    public HrComponentModel CardReaderDefaultValueParent { get; set; }
    
    public ICollection<WorkTimeScheduleConfigurationElement> Elements { get; set; }
    public ICollection<WorkTimeScheduleConfigurationElementRestrictionPattern> RestrictionPatterns { get; init; }
    public ICollection<WorkTimeScheduleConfigurationCardReader> Readers { get; set; }


    /// <summary>
    /// Collections start empty so a new configuration can be filled without null checks.
    /// </summary>
    public WorkTimeScheduleConfiguration()
    {
        Elements = new List<WorkTimeScheduleConfigurationElement>();
        RestrictionPatterns = new List<WorkTimeScheduleConfigurationElementRestrictionPattern>();
        Readers = new List<WorkTimeScheduleConfigurationCardReader>();
    }


    /// <summary>
    /// Chains to the parameterless constructor first, so the collections exist before the company
    /// id is set.
    /// </summary>
    public WorkTimeScheduleConfiguration(Guid companyId) : this()
    {
        CompanyId = companyId;
    }
}


/// <summary>
/// One schedule entry: an HR component with its parent, an optional default value pair, its
/// position via Order, and the TimeValidate and Optional flags.
/// </summary>
public class WorkTimeScheduleConfigurationElement : Domain.Abstractions.IOrdered
{
    public int Id { get; init; }

    public short Order { get; set; }

    public bool TimeValidate { get; set; }


    public int? ElementId { get; init; }
    public HrComponentModel Element { get; init; }

    public int? ParentId { get; init; }
    public HrComponentModel Parent { get; init; }
    
    public int? DefaultValueElementId { get; init; }
    public HrComponentModel DefaultValueElement { get; init; }

    public int? DefaultValueParentId { get; init; }
    public HrComponentModel DefaultValueParent { get; init; }

    public bool Optional { get; init; }
}


public class WorkTimeScheduleConfigurationElementRestrictionPattern
{
    public int Id { get; init; }

    public int ConfigurationId { get; init; }
    public WorkTimeScheduleConfiguration Configuration { get; init; }


    /// <summary>
    /// Name and FindKeys are marked required, so data-annotation validation rejects them when null
    /// or empty.
    /// </summary>
    [Required]
    public string Name { get; set; }

    [Required]
    public string FindKeys { get; set; }

    /// <summary>
    /// Child projects of this pattern; each project lists work types, and each work type lists
    /// attributes.
    /// </summary>
    public ICollection<WorkTimeScheduleConfigurationElementRestrictionProject> Projects { get; set; } = new List<WorkTimeScheduleConfigurationElementRestrictionProject>();
}


public class WorkTimeScheduleConfigurationElementRestrictionProject
{
    public int Id { get; init; }

    public int PatternId { get; set; }
    public WorkTimeScheduleConfigurationElementRestrictionPattern Pattern { get; set; }

    /// <summary>
    /// The dictionary value id is nullable, so a project row may exist without a chosen value.
    /// </summary>
    public int? DictionaryValueId { get; set; }
    public HrComponentDictionaryValue DictionaryValue { get; set; }

    public ICollection<WorkTimeScheduleConfigurationElementRestrictionWorkType> WorkTypes { get; set; } = new List<WorkTimeScheduleConfigurationElementRestrictionWorkType>();
}

public class WorkTimeScheduleConfigurationElementRestrictionWorkType
{
    public int Id { get; init; }

    public int ProjectId { get; set; }
    public WorkTimeScheduleConfigurationElementRestrictionProject Project { get; set; }

    public int? DictionaryValueId { get; set; }
    public HrComponentDictionaryValue DictionaryValue { get; set; }
    public ICollection<WorkTimeScheduleConfigurationElementRestrictionAttribute> Attributes { get; set; } = new List<WorkTimeScheduleConfigurationElementRestrictionAttribute>();
}

public class WorkTimeScheduleConfigurationElementRestrictionAttribute
{
    public int Id { get; init; }

    public int WorkTypeId { get; set; }
    public WorkTimeScheduleConfigurationElementRestrictionWorkType WorkType { get; set; }

    /// <summary>
    /// An attribute can point to another attribute by id and also own child attributes, so
    /// attributes nest to any depth below a work type.
    /// </summary>
    public int? AttributeId { get; set; }
    public WorkTimeScheduleConfigurationElementRestrictionAttribute Attribute { get; set; }

    public int? DictionaryValueId { get; set; }
    public HrComponentDictionaryValue DictionaryValue { get; set; }

    public ICollection<WorkTimeScheduleConfigurationElementRestrictionAttribute> Attributes { get; set; } = new List<WorkTimeScheduleConfigurationElementRestrictionAttribute>();
}
