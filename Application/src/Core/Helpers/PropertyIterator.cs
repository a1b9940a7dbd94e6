/*
 * Walks an object's public instance properties and passes each name, value and type to a callback.
 * Property lists and compiled getters are cached per type and per property in static dictionaries,
 * so reflection and expression compilation happen only once.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Application.Core.Helpers;

public static class PropertyIterator
{
    public delegate void PropertyAction(string propertyName, object value, Type propertyType);

    /// <summary>
    /// Plain dictionaries are not thread-safe, so each lookup and insert below is done under a lock
    /// on the dictionary itself.
    /// </summary>
    private static readonly Dictionary<Type, PropertyInfo[]> PropertiesCache = new();
    private static readonly Dictionary<PropertyInfo, Func<object, object>> GettersCache = new();

    public static void IterateProperties<T>(T obj, PropertyAction action)
    {
        ArgumentNullException.ThrowIfNull(obj, nameof(obj));
        ArgumentNullException.ThrowIfNull(action, nameof(action));

        // Uses the static type T, not the runtime type, so properties that exist only on a derived
        // class are not visited when T is a base type.
        var type = typeof(T);

        PropertyInfo[] properties;
        lock (PropertiesCache)
        {
            if (!PropertiesCache.TryGetValue(type, out properties))
            {
                properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                PropertiesCache[type] = properties;
            }
        }

        foreach (var property in properties)
        {
            Func<object, object> getter;
            lock (GettersCache)
            {
                if (!GettersCache.TryGetValue(property, out getter))
                {
                    getter = CreateGetter(property);
                    GettersCache[property] = getter;
                }
            }

            var value = getter(obj);
            // Reports the value's runtime type, falling back to the declared property type when
            // the value is null.
            var propertyType = value?.GetType() ?? property.PropertyType;

            action(property.Name, value, propertyType);
        }
    }

    /// <summary>
    /// Compiles (object instance) =&gt; (object)((DeclaringType)instance).Property, so value-type
    /// results are boxed.
    /// </summary>
    private static Func<object, object> CreateGetter(PropertyInfo propertyInfo)
    {
        var instance = Expression.Parameter(typeof(object), "instance");

        if (propertyInfo.DeclaringType == null)
            throw new InvalidCastException();

        var property = Expression.Property(
            Expression.Convert(instance, propertyInfo.DeclaringType),
            propertyInfo);

        var convert = Expression.Convert(property, typeof(object));

        return Expression.Lambda<Func<object, object>>(convert, instance).Compile();
    }
}
