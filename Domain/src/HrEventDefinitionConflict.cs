/*
 * Entry of HrEventDefinition.Conflicts holding a single integer Value.
 */
namespace Domain;

public class HrEventDefinitionConflict
{
    public int Id { get; set; }

    public int Value { get; set; }
}
