/*
 * Provides a chainable AutoMapper shortcut that excludes one destination member from a map.
 */
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using AutoMapper;

namespace Application.Mapping;

public static class MappingExtensions
{
    public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination>(
        this IMappingExpression<TSource, TDestination> map,
        Expression<Func<TDestination, object>> selector)
    {
        map.ForMember(selector, config => config.Ignore());

        // Returning the same expression lets further configuration calls chain onto it.
        return map;
    }
}
