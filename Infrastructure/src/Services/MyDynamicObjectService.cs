/*
 * Wraps a property dictionary in a new MyDynamicObject behind the IMyDynamicObjectService
 * interface, so callers can depend on the abstraction.
 */
using System.Collections.Generic;
using Application.Core.Solid.DynamicColumns;

namespace Infrastructure.Services;

internal sealed class MyDynamicObjectService : IMyDynamicObjectService
{
    public MyDynamicObject GetDynamicObject(Dictionary<string, object> properties)
    {
        return new MyDynamicObject(properties);
    }
}
