/*
 * Trims every non-empty string property of an object in place by reflection. It uses the public
 * properties of the type passed in, not the object's runtime type.
 */
using System.Reflection;

namespace Application.Extensions;

public static class ObjectExtensions
{
    public static void TrimAllStringsInObject(this object arg, Type argType)
    {
        foreach (PropertyInfo propertyInfo in argType.GetProperties().Where(p => p.PropertyType == typeof(string)))
        {
            if (propertyInfo.GetValue(arg, null) is string { Length: > 0 } propStrValue)
            {
                propertyInfo.SetValue(arg, propStrValue.Trim(), null);
            }
        }
    }
}
