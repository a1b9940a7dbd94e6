/*
 * Describes a payroll template as a tree: sections hold columns, columns hold rows and rows hold
 * elements, each level with its own Order value. Columns and rows create empty child lists in
 * their constructors, so callers can add to them at once. Each row's discriminator is a plain
 * string, normally one of the DiscriminatorValues constants.
 */
using Domain.Enums;
using Domain.SalaryConfigurations;

namespace Application.Core.Solid.WizardEntities;

public class PayrollTemplateSection
{
    public string Title { get; init; } = null!;

    public string SubTitle { get; init; } = null!;

    public short Order { get; init; }

    public SalaryConfigurationType Type { get; init; }

    public List<PayrollTemplateColumn> Columns { get; init; } = new();
}

public class PayrollTemplateColumn
{
    public short Order { get; }

    public short? Flex { get; }

    public List<PayrollTemplateRow> Rows { get; set; }

    public PayrollTemplateColumn(short order)
    {
        Order = order;
        Rows = new List<PayrollTemplateRow>();
    }

    /// <summary>
    /// Flex is set only through this overload; the single-argument constructor leaves it null.
    /// </summary>
    public PayrollTemplateColumn(short order, short flex) : this(order)
    {
        Flex = flex;
    }
}

public class PayrollTemplateRow
{
    public string Discriminator { get; }

    public string? Title { get; }

    public short Order { get; }

    public List<PayrollTemplateElement> Elements { get; init; }

    public static class DiscriminatorValues
    {
        /// <summary>
        /// nameof makes each value equal its own name, so BasicTable is the string "BasicTable".
        /// </summary>
        public const string BasicTable = nameof(BasicTable);
        public const string ElementList = nameof(ElementList);
        public const string YearTable = nameof(YearTable);
    }

    /// <summary>
    /// Title is set only here; the two-argument overload leaves it null.
    /// </summary>
    public PayrollTemplateRow(string discriminator, string title, short order)
        : this(discriminator, order)
    {
        Title = title;
    }

    public PayrollTemplateRow(string discriminator, short order)
    {
        Discriminator = discriminator;
        Order = order;
        Elements = new List<PayrollTemplateElement>();
    }
}

public class PayrollTemplateElement
{
    public int ErpId { get; set; }

    public int? ParentErpId { get; set; }

    public short? Flex { get; set; }

    public SalaryConfigurationRowElementType Type { get; set; }

    public short Order { get; set; }

    public bool HideZeroValues { get; set; }

    public CalculateType CalculateType { get; set; }

    /// <summary>
    /// Leaves ErpId at 0, both enums at their default values and HideZeroValues false.
    /// </summary>
    public PayrollTemplateElement()
    {
    }

    /// <summary>
    /// Fixes Type to Payroll and CalculateType to Actually, and hides zero values unless the caller
    /// passes false.
    /// </summary>
    public PayrollTemplateElement(int elementId, short order, bool hideZeroValues = true)
    {
        ErpId = elementId;
        Order = order;
        HideZeroValues = hideZeroValues;
        Type = SalaryConfigurationRowElementType.Payroll;
        CalculateType = CalculateType.Actually;
    }
}
