/*
 * Ties one user to one HR component model and keeps that user's data rows in Values. The
 * constructor seeds a single value row, and the NotMapped properties read settings from the loaded
 * model or from the first value.
 */
using Domain.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace Domain;

/// <summary>
/// One user's entry for one HR component. The data itself lives in Values, which can hold several
/// rows.
/// </summary>
public class HrComponentUser : BaseEntity
{
    public string ApplicationUserId { get; set; }
    public ApplicationUser ApplicationUser { get; set; }

    public int HrComponentModelId { get; set; }
    public HrComponentModel HrComponentModel { get; set; }
    /// <summary>
    /// Starts as an empty list, so an entry made with the parameterless constructor has no values
    /// but a non-null collection.
    /// </summary>
    public ICollection<HrComponentUserValue> Values { get; set; } = new List<HrComponentUserValue>();


    public HrComponentUser()
    {

    }

    /// <summary>
    /// Creates the entry with a single value that has a fresh Guid, no end date and the
    /// NothingToSend ERP status.
    /// </summary>
    public HrComponentUser(int hrComponentModelId, string applicationUserId, string value, int? hrComponentModelParentId,
        DateTime startDate)
    {
        HrComponentModelId = hrComponentModelId;
        ApplicationUserId = applicationUserId;

        // The parent id is stored on the value row, not on this entry. ValueParentId later reads
        // it back from the first row.
        Values = new List<HrComponentUserValue> { 
            new() {
                ErpStatus = ErpSynchronizationStatus.NothingToSend,
                    StartDate = startDate,
                        ParentId = hrComponentModelParentId,
                            Value = value,
                                OperationType = Enums.HrDataOperationType.wartosc,
                                    Guid = Guid.NewGuid(),
                }
    };
    }

    /// <summary>
    /// Uses the first row in collection order. It is null when Values is empty or that row has no
    /// ParentId.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public int? ValueParentId => Values.FirstOrDefault()?.ParentId;

    /// <summary>
    /// These pass-through properties return null, or false for the flags, when HrComponentModel is
    /// not loaded. An unloaded model therefore looks the same as a model with the setting unset.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string? HrComponentName => HrComponentModel?.Name;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public int? HrComponentElementId => HrComponentModel?.ElementId;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public int? HrComponentDictionaryId => HrComponentModel?.HrComponentDictionaryId;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public Hr.ComponentValueType? ValueType => HrComponentModel?.ValueType;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public bool Currency => HrComponentModel?.Currency ?? false;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public bool Procent => HrComponentModel?.Procent ?? false;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public bool PresentHoursAndMinutes => HrComponentModel?.PresentHoursAndMinutes ?? false;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public string? DecimalPipe => HrComponentModel?.DecimalPipe;
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public bool DecimalSeparatorSpace => HrComponentModel?.DecimalSeparatorSpace ?? false;
}
