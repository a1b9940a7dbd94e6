/*
 * Builds a MyDynamicObject from a name-to-value map whose values may be null.
 */
namespace Application.Core.Solid.DynamicColumns;

public interface IMyDynamicObjectService
{
    MyDynamicObject GetDynamicObject(Dictionary<string, object?> properties);
}
