// Stand-in for the DevExtreme.AspNet.Data package (not served here): turns the nested filter
// criteria of a data source into a predicate expression.
using System.Collections;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;
using DevExtreme.AspNet.Data.Helpers;

namespace DevExtreme.AspNet.Data;

internal static class FilterCompiler
{
    private static readonly MethodInfo ToLowerMethod = typeof(string).GetMethod(nameof(string.ToLower), Type.EmptyTypes);
    private static readonly MethodInfo ContainsMethod = typeof(string).GetMethod(nameof(string.Contains), new[] { typeof(string) });
    private static readonly MethodInfo StartsWithMethod = typeof(string).GetMethod(nameof(string.StartsWith), new[] { typeof(string) });
    private static readonly MethodInfo EndsWithMethod = typeof(string).GetMethod(nameof(string.EndsWith), new[] { typeof(string) });
    private static readonly MethodInfo CompareMethod = typeof(string).GetMethod(nameof(string.Compare), new[] { typeof(string), typeof(string) });
    private static readonly MethodInfo ToStringMethod = typeof(object).GetMethod(nameof(ToString));

    public static Expression<Func<T, bool>> Compile<T>(IList filter)
    {
        var parameter = Expression.Parameter(typeof(T), "x");
        var body = Criteria(parameter, (List<object>)Normalize(filter));
        return Expression.Lambda<Func<T, bool>>(body, parameter);
    }

    /// <summary>Brings the criteria, whichever serializer produced them, to lists, strings, numbers,
    /// booleans, dates and nulls.</summary>
    private static object Normalize(object value)
    {
        switch (value)
        {
            case null:
            case string:
                return value;
            case JsonElement element:
                return JsonValues.ToValue(element);
            case IList list:
                return list.Cast<object>().Select(Normalize).ToList();
            case IConvertible convertible:
                return convertible.GetTypeCode() switch
                {
                    TypeCode.Empty or TypeCode.DBNull => null,
                    TypeCode.String or TypeCode.Char => convertible.ToString(CultureInfo.InvariantCulture),
                    TypeCode.Boolean => convertible.ToBoolean(CultureInfo.InvariantCulture),
                    TypeCode.DateTime => convertible.ToDateTime(CultureInfo.InvariantCulture),
                    TypeCode.Double or TypeCode.Single or TypeCode.Decimal => convertible.ToDouble(CultureInfo.InvariantCulture),
                    TypeCode.Object => value.ToString(),
                    _ => convertible.ToInt64(CultureInfo.InvariantCulture)
                };
            default:
                return value.ToString();
        }
    }

    private static Expression Criteria(ParameterExpression parameter, List<object> criteria)
    {
        if (criteria.Count == 0)
            return Expression.Constant(true);

        if (criteria[0] is string first)
        {
            if (first == "!")
                return Expression.Not(Criteria(parameter, (List<object>)criteria[1]));
            return Condition(parameter, criteria);
        }

        // A group: criteria joined by "and" (also when no operator stands between them) and "or",
        // "and" binding first.
        Expression result = null;
        Expression conjunction = null;
        foreach (var item in criteria)
        {
            if (item is string join)
            {
                if (join.Equals("or", StringComparison.OrdinalIgnoreCase))
                {
                    result = result is null ? conjunction : Expression.OrElse(result, conjunction);
                    conjunction = null;
                }
                continue;
            }

            var next = Criteria(parameter, (List<object>)item);
            conjunction = conjunction is null ? next : Expression.AndAlso(conjunction, next);
        }

        if (conjunction is not null)
            result = result is null ? conjunction : Expression.OrElse(result, conjunction);
        return result ?? Expression.Constant(true);
    }

    private static Expression Condition(ParameterExpression parameter, List<object> criteria)
    {
        var field = (string)criteria[0];
        var op = criteria.Count > 2 ? ((string)criteria[1]).ToLowerInvariant() : "=";
        var value = criteria.Count > 2 ? criteria[2] : criteria[1];

        var member = Members.Access(parameter, field);
        var guard = Members.NullGuard(parameter, field);

        Expression condition = op switch
        {
            "contains" or "notcontains" or "startswith" or "endswith" => StringOperation(member, op, value),
            _ => Comparison(member, op, value)
        };

        return guard is null ? condition : Expression.AndAlso(guard, condition);
    }

    private static Expression StringOperation(Expression member, string op, object value)
    {
        var text = member.Type == typeof(string) ? member : Expression.Call(member, ToStringMethod);
        var lowered = Expression.Call(text, ToLowerMethod);
        var search = Expression.Constant(Convert.ToString(value, CultureInfo.InvariantCulture)?.ToLowerInvariant() ?? string.Empty);
        var notNull = Expression.NotEqual(text, Expression.Constant(null, typeof(string)));

        return op switch
        {
            "contains" => Expression.AndAlso(notNull, Expression.Call(lowered, ContainsMethod, search)),
            "notcontains" => Expression.OrElse(Expression.Not(notNull), Expression.Not(Expression.Call(lowered, ContainsMethod, search))),
            "startswith" => Expression.AndAlso(notNull, Expression.Call(lowered, StartsWithMethod, search)),
            _ => Expression.AndAlso(notNull, Expression.Call(lowered, EndsWithMethod, search))
        };
    }

    private static Expression Comparison(Expression member, string op, object value)
    {
        if (value is null)
        {
            // Only = and <> make sense against null; a value type is lifted to its nullable form.
            if (member.Type.IsValueType && Nullable.GetUnderlyingType(member.Type) is null)
                member = Expression.Convert(member, typeof(Nullable<>).MakeGenericType(member.Type));
            var nullConstant = Expression.Constant(null, member.Type);
            return op == "<>" ? Expression.NotEqual(member, nullConstant) : Expression.Equal(member, nullConstant);
        }

        var type = Nullable.GetUnderlyingType(member.Type) ?? member.Type;

        if (type == typeof(string))
        {
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            var notNull = Expression.NotEqual(member, Expression.Constant(null, typeof(string)));
            if (op is "=" or "<>")
            {
                var equal = Expression.AndAlso(notNull,
                    Expression.Equal(Expression.Call(member, ToLowerMethod), Expression.Constant(text.ToLowerInvariant())));
                return op == "=" ? equal : Expression.Not(equal);
            }
            var compare = Expression.Call(CompareMethod, member, Expression.Constant(text));
            return Expression.AndAlso(notNull, Binary(op, compare, Expression.Constant(0)));
        }

        var constant = Expression.Constant(ConvertValue(value, type), member.Type);
        if (type.IsEnum && op is not ("=" or "<>"))
        {
            var underlying = Enum.GetUnderlyingType(type);
            var target = member.Type == type ? underlying : typeof(Nullable<>).MakeGenericType(underlying);
            return Binary(op, Expression.Convert(member, target), Expression.Convert(constant, target));
        }
        return Binary(op, member, constant);
    }

    private static Expression Binary(string op, Expression left, Expression right) => op switch
    {
        "=" => Expression.Equal(left, right),
        "<>" => Expression.NotEqual(left, right),
        "<" => Expression.LessThan(left, right),
        ">" => Expression.GreaterThan(left, right),
        "<=" => Expression.LessThanOrEqual(left, right),
        ">=" => Expression.GreaterThanOrEqual(left, right),
        _ => throw new NotSupportedException($"Filter operation '{op}' is not supported.")
    };

    private static object ConvertValue(object value, Type type)
    {
        var culture = CultureInfo.InvariantCulture;
        var text = value as string;

        if (type.IsEnum)
            return text is null ? Enum.ToObject(type, Convert.ToInt64(value, culture)) : Enum.Parse(type, text, true);
        if (type == typeof(Guid))
            return Guid.Parse(value.ToString());
        if (type == typeof(DateTime))
            return value is DateTime dateTime ? dateTime : DateTime.Parse(text, culture, DateTimeStyles.RoundtripKind);
        if (type == typeof(DateTimeOffset))
            return value is DateTime offsetTime ? new DateTimeOffset(offsetTime) : DateTimeOffset.Parse(text, culture);
        if (type == typeof(DateOnly))
            return value is DateTime day ? DateOnly.FromDateTime(day) : DateOnly.FromDateTime(DateTime.Parse(text, culture));
        if (type == typeof(TimeSpan))
            return TimeSpan.Parse(text, culture);
        if (type == typeof(bool) && text is not null)
            return bool.Parse(text);
        // A value type that is built from a number (such as a timestamp in milliseconds).
        var fromLong = type.GetMethod("op_Implicit", new[] { typeof(long) });
        if (fromLong is not null && fromLong.ReturnType == type)
            return fromLong.Invoke(null, new object[] { Convert.ToInt64(value, culture) });
        return Convert.ChangeType(value, type, culture);
    }
}

internal static class Members
{
    /// <summary>Reads a property or field path such as "User.Name", names matched in any case.</summary>
    public static Expression Access(Expression instance, string path)
    {
        foreach (var name in path.Split('.'))
            instance = Expression.MakeMemberAccess(instance, Find(instance.Type, name));
        return instance;
    }

    /// <summary>Checks the objects along a path for null, so that a sequence in memory does not
    /// throw on a missing navigation; null when the path has a single step.</summary>
    public static Expression NullGuard(Expression instance, string path)
    {
        var names = path.Split('.');
        Expression guard = null;
        for (var i = 0; i < names.Length - 1; i++)
        {
            instance = Expression.MakeMemberAccess(instance, Find(instance.Type, names[i]));
            if (instance.Type.IsValueType)
                continue;
            var notNull = Expression.NotEqual(instance, Expression.Constant(null, instance.Type));
            guard = guard is null ? notNull : Expression.AndAlso(guard, notNull);
        }
        return guard;
    }

    private static MemberInfo Find(Type type, string name)
    {
        // An exact match wins over one that differs only in case; a property hidden by "new"
        // resolves to the most derived one.
        var types = type.IsInterface ? type.GetInterfaces().Prepend(type) : new[] { type };
        var members = types
            .SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
                .Concat(t.GetFields(BindingFlags.Public | BindingFlags.Instance)))
            .Where(m => m.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
            .ToList();
        return members.FirstOrDefault(m => m.Name == name && m.DeclaringType == type)
               ?? members.FirstOrDefault(m => m.Name == name)
               ?? members.FirstOrDefault()
               ?? throw new ArgumentException($"'{type.Name}' has no member '{name}'.");
    }
}
