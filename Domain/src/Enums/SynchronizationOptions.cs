/*
 * Holds one setting: which value type the group identifier uses.
 */
namespace Domain.Enums;

public class SynchronizationOptions
{ 
    public SynchronizationOptionsValueType GroupIdValueType { get; set; }
}
