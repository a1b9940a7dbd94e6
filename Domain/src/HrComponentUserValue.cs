/*
 * A user's stored value for one HR component model, optionally pointing at a dictionary entry,
 * with a date range and ERP sync state. GetValue normalizes the text for a value type, and
 * DeepClone copies the value fields into a new unsaved instance.
 */
using Domain.Abstractions;
using Domain.Hr;
using System.ComponentModel.DataAnnotations;
using Domain.Helpers.Zalterio;
using Domain.Enums;

namespace Domain;

public class HrComponentUserValue : BaseEntity, IDeepClonable<HrComponentUserValue>
{
    public Guid Guid { get; set; }
    public string? Value { get; set; }
    public string? Note { get; set; }
    public int ValueIndex { get; set; } = 0;
    public int DataIndex { get; set; } = 0;

    public HrComponentModel Parent { get; set; }
    public int? ParentId { get; set; }

    //Values from R2 or other API
    public int? R2MedicalExamId { get; set; }
    public int? R2Id { get; set; }
    public ErpSynchronizationStatus ErpStatus { get; set; }

    [MaxLength(1024)] public string? ErpErrorMessage { get; set; }

    public HrDataOperationType OperationType { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public HRComponentsValuesEndpoints ErpEndpoint { get; set; }

    public int? HrComponentDictionaryValueId { get; set; }
    public HrComponentDictionaryValue? HrComponentDictionaryValue { get; set; }
    public int HrComponentUserId { get; set; }
    public HrComponentUser HrComponentUser { get; set; }

    public ICollection<HrComponentUserVirtualValue> VirtualValues { get; set; }

    public string GetValue(ComponentValueType valueType)
    {
        // When a dictionary id is set, the dictionary entry's text wins over Value. The
        // HrComponentDictionaryValue navigation must then be loaded, or this throws
        // NullReferenceException.
        var rawValue = HrComponentDictionaryValueId.HasValue ? this.HrComponentDictionaryValue!.Value : this.Value;

        if (valueType == ComponentValueType.Data)
        {
            var formats = new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "dd-MM-yyyy HH:mm:ss", "dd-MM-yyyy" };
            // Text matching one of the four formats in the current culture is rewritten as
            // yyyy-MM-dd with any time dropped; text matching none is returned as stored.
            if (DateTime.TryParseExact(rawValue, formats, System.Globalization.CultureInfo.CurrentCulture,
                                       System.Globalization.DateTimeStyles.None, out DateTime parsedDate))
            {
                rawValue = parsedDate.ToString("yyyy-MM-dd");
            }
        }

        if (valueType == ComponentValueType.Ulamek)
        {
            try
            {
                // Any exception thrown by Fraction is swallowed and the raw text is kept.
                rawValue = new Fraction(rawValue).ToString();
            }
            catch
            {
                //ignore
            }
        }

        if (valueType == ComponentValueType.Checkbox)
        {
            // bool.TryParse ignores case, so "True" yields "true"; null or any other text yields
            // "false".
            return bool.TryParse(rawValue, out bool result) ? result.ToString().ToLower() : false.ToString().ToLower();
        }

        return rawValue!;
    }

    /// <summary>
    /// Id, Guid, Note, ERP fields, owner links and the dictionary navigation are not copied, so the
    /// clone's dictionary link rests on HrComponentDictionaryValueId alone.
    /// </summary>
    public HrComponentUserValue DeepClone()
    {
        return new HrComponentUserValue
        {
            Value = Value,
            ValueIndex = ValueIndex,
            DataIndex = DataIndex,
            OperationType = OperationType,
            StartDate = StartDate,
            EndDate = EndDate,
            HrComponentDictionaryValueId = HrComponentDictionaryValueId
        };
    }

}
