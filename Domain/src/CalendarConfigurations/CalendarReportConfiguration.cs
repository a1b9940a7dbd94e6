/*
 * Per-company calendar report definitions with a name, an optional shortcut, a print flag and an
 * ordering value. Each configuration links to applications through the
 * CalendarReportConfigurationApplication join type, which is keyed by both ids. It links to other
 * configurations through CalendarReportConfigurationRef rows, each of which pairs a Configuration
 * with a SubConfiguration so that configurations can nest.
 */
using System.ComponentModel.DataAnnotations;
using lanreRex.Translate.Attributes;

namespace Domain.CalendarConfigurations;

public class CalendarReportConfiguration
{
    public int Id { get; set; }

    [Required, MaxLength(255), AutoTranslate]
    public string Name { get; set; }
    [MaxLength(64)]
    public string? Shortcut { get; set; }
    public bool ShowOnPrint { get; set; }

    public Company Company { get; set; }

    public Guid CompanyId { get; set; }

    public ICollection<CalendarReportConfigurationApplication> Applications { get; set; } = new List<CalendarReportConfigurationApplication>();
    /// <summary>
    /// Both collections hold the same link type, so one configuration can be the parent in some
    /// links and the child in others.
    /// </summary>
    public ICollection<CalendarReportConfigurationRef> SubConfigurations { get; set; } = new List<CalendarReportConfigurationRef>();
    public ICollection<CalendarReportConfigurationRef> Configurations { get; set; } = new List<CalendarReportConfigurationRef>();
    public short Lp { get; set; }
}
public class CalendarReportConfigurationApplication
{
    public int CalendarReportConfigurationId { get; set; }
    public CalendarReportConfiguration CalendarReportConfiguration { get; set; }
    public Application Application { get; set; }
    public int ApplicationId { get; set; }
}
public class CalendarReportConfigurationRef
{
    public int Id { get; set; }
    public CalendarReportConfiguration SubConfiguration { get; set; }
    public int SubConfigurationId { get; set; }

    public CalendarReportConfiguration Configuration { get; set; }
    public int ConfigurationId { get; set; }
}
