/*
 * Virtual copy of a user value that keeps a link to the value it was made from, either by object
 * (BaseValue) or by key (BaseValueId).
 */
namespace Domain;

public class HrComponentUserVirtualValue : HrComponentUserValue
{
    public HrComponentUserVirtualValue()
    {
    }

    public HrComponentUserVirtualValue(HrComponentUserValue baseValue)
    {
        Value = baseValue.Value;
        ValueIndex = baseValue.ValueIndex;
        DataIndex = baseValue.DataIndex;
        OperationType = baseValue.OperationType;
        StartDate = baseValue.StartDate;
        EndDate = baseValue.EndDate;
        HrComponentDictionaryValue = baseValue.HrComponentDictionaryValue;

        // A base value with Id 0 has no key yet, so it is linked by reference; a stored one is
        // linked by its Id only.
        if (baseValue.Id == 0)
        {
            BaseValue = baseValue;
        }
        else
        {
            BaseValueId = baseValue.Id;
        }
    }

    public HrComponentUserVirtualValue(HrComponentUserValue baseValue, int? dictionaryId)
    {
        Value = baseValue.Value;
        ValueIndex = baseValue.ValueIndex;
        DataIndex = baseValue.DataIndex;
        OperationType = baseValue.OperationType;
        StartDate = baseValue.StartDate;
        EndDate = baseValue.EndDate;
        // Unlike the other constructor, this one sets the dictionary link from the given id
        // instead of copying the base value's dictionary navigation.
        HrComponentDictionaryValueId = dictionaryId;

        if (baseValue.Id == 0)
        {
            BaseValue = baseValue;
        }
        else
        {
            BaseValueId = baseValue.Id;
        }
    }

    public HrComponentUserValue BaseValue { get; init; } = null!;
    public int BaseValueId { get; init; }
}
