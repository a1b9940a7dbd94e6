/*
 * Exposes a dictionary's entries as dynamic members. Reads and writes go straight to the
 * dictionary reference passed in, so the caller sees every change. Only keys that already exist
 * can be set, so no member can be added through this object.
 */
using System.Dynamic;
using Application.Core.Helpers;

namespace Application.Core.Solid.DynamicColumns;

public sealed class MyDynamicObject : DynamicObject
{
    private readonly Dictionary<string, object> _properties;
    
    public MyDynamicObject(Dictionary<string, object> properties)
    {
        _properties = properties;
    }

    public object ToObject()
    {
        return _properties.DictionaryToObject<object>();
    }
    
    public override IEnumerable<string> GetDynamicMemberNames()
    {
        return _properties.Keys;
    }

    /// <summary>
    /// Returning false for an unknown name makes a C# dynamic read throw a runtime binder exception
    /// rather than return null.
    /// </summary>
    public override bool TryGetMember(GetMemberBinder binder, out object? result)
    {
        if (_properties.ContainsKey(binder.Name))
        {
            result = _properties[binder.Name];
            return true;
        }

        result = null;
        return false;
    }

    /// <summary>
    /// Unknown names are rejected rather than added, so a dynamic assignment to a new name fails at
    /// runtime.
    /// </summary>
    public override bool TrySetMember(SetMemberBinder binder, object? value)
    {
        if (_properties.ContainsKey(binder.Name))
        {
            _properties[binder.Name] = value;
            return true;
        }

        return false;
    }
}
