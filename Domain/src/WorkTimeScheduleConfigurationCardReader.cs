/*
 * Links a card reader, by id and name, to a project within a schedule configuration. Its
 * properties are init-only, so values are fixed when the object is created.
 */
using Domain.Abstractions;
using Domain.WorkTimes;

namespace Domain;

public class WorkTimeScheduleConfigurationCardReader : BaseEntity
{
    public int? ConfigurationId { get; init; }
    public WorkTimeScheduleConfiguration? Configuration { get; init; }

    public string CardReaderName { get; init; } = null!;
    public string CardReaderId { get; init; } = null!;

    public string ProjectName { get; init; } = null!;
    public int? ProjectId { get; init; }

    public static WorkTimeScheduleConfigurationCardReader Create(int configurationId, string cardReaderName,
        string cardReaderId, string projectName, int projectId) {
        // Create trims the three strings. A null argument stays null, because ?. skips the Trim
        // call.
        return new WorkTimeScheduleConfigurationCardReader() {
            ConfigurationId = configurationId,
            ProjectId = projectId,
            ProjectName = projectName?.Trim(),
            CardReaderId = cardReaderId?.Trim(),
            CardReaderName = cardReaderName?.Trim()
        };
    }
}
