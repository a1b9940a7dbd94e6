/*
 * Per-company calendar table settings: a required code of at most three characters, a description,
 * and optional colors. Top and bottom values are chosen from CalendarTableConfigurationType, and
 * Columns and Filter are optional free-text strings. Configurations nest through
 * CalendarTableConfigurationRef rows, each pairing a Configuration with a SubConfiguration. They
 * attach to applications through the CalendarTableConfigurationApplication join type.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.CalendarConfigurations;

public class CalendarTableConfiguration
{
    public int Id { get; set; }

    [Required, MaxLength(3)]
    public string Shortcut { get; set; }

    [Required, MaxLength(255)]
    public string Description { get; set; }

    public Company Company { get; set; }
    public Guid CompanyId { get; set; }

    /// <summary>
    /// Colors are free strings with no length or format limit here.
    /// </summary>
    public string? BackgroundColor { get; set; }
    public string? FontColor { get; set; }
    public CalendarTableConfigurationType TopValue { get; set; }

    public CalendarTableConfigurationType BottomValue { get; set; }

    public short Lp { get; set; }

    /// <summary>
    /// These ids are plain nullable ints with no navigation properties, so nothing here checks what
    /// they point at. Null leaves each one unset.
    /// </summary>
    public int? SubtractFromId { get; set; }
    public int? SubtractionId { get; set; }
    public bool AllowNegativeNumbers { get; set; }
    public int? FilterScheduleId { get; set; }

    public ICollection<CalendarTableConfigurationRef> SubConfigurations { get; set; } = new List<CalendarTableConfigurationRef>();
    public ICollection<CalendarTableConfigurationRef> Configurations { get; set; } = new List<CalendarTableConfigurationRef>();
    public ICollection<CalendarTableConfigurationApplication> SubApplications { get; set; } = new List<CalendarTableConfigurationApplication>();

    public string? Columns { get; set; }
    public string? Filter { get; set; }
    public bool ShowOnPrint { get; set; }
}
public class CalendarTableConfigurationApplication
{
    public int CalendarTableConfigurationId { get; set; }
    public CalendarTableConfiguration CalendarTableConfiguration { get; set; }
    public Application Application { get; set; }
    public int ApplicationId { get; set; }
}
public class CalendarTableConfigurationRef
{
    public int Id { get; set; }
    public CalendarTableConfiguration SubConfiguration { get; set; }
    public int SubConfigurationId { get; set; }
    public CalendarTableConfiguration Configuration { get; set; }
    public int ConfigurationId { get; set; }
}
