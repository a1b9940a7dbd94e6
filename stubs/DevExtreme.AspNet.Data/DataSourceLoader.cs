// Stand-in for the DevExtreme.AspNet.Data package (not served here): filters, sorts, counts and
// pages a sequence by the load options, building the LINQ expressions over IQueryable so that a
// database query does the work in the database.
using DevExtreme.AspNet.Data.ResponseModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace DevExtreme.AspNet.Data;

public static class DataSourceLoader
{
    public static LoadResult Load<T>(IEnumerable<T> source, DataSourceLoadOptionsBase options) =>
        Load(source.AsQueryable(), options);

    public static LoadResult Load<T>(IQueryable<T> source, DataSourceLoadOptionsBase options)
    {
        var filtered = ApplyFilter(source, options);
        var result = new LoadResult();
        if (options.RequireTotalCount)
            result.totalCount = filtered.Count();
        // Grouping, summaries and select are never applied by this stub, whereas the DevExtreme
        // loader supports them.
        result.data = ApplyPaging(ApplySort(filtered, options), options).ToList();
        return result;
    }

    public static async Task<LoadResult> LoadAsync<T>(IQueryable<T> source, DataSourceLoadOptionsBase options,
        CancellationToken cancellationToken = default)
    {
        // Only a database provider can run the query asynchronously; a sequence in memory is loaded
        // as it is.
        if (source.Provider is not IAsyncQueryProvider)
            return Load(source, options);

        var filtered = ApplyFilter(source, options);
        var result = new LoadResult();
        if (options.RequireTotalCount)
            result.totalCount = await filtered.CountAsync(cancellationToken);
        result.data = await ApplyPaging(ApplySort(filtered, options), options).ToListAsync(cancellationToken);
        return result;
    }

    private static IQueryable<T> ApplyFilter<T>(IQueryable<T> source, DataSourceLoadOptionsBase options)
    {
        if (options.Filter is null || options.Filter.Count == 0)
            return source;

        return source.Where(FilterCompiler.Compile<T>(options.Filter));
    }

    private static IQueryable<T> ApplySort<T>(IQueryable<T> source, DataSourceLoadOptionsBase options)
    {
        var sort = (options.Sort ?? Array.Empty<SortingInfo>())
            .Where(s => !string.IsNullOrEmpty(s?.Selector))
            .ToList();

        // The primary key closes the order so that pages do not overlap.
        foreach (var key in options.PrimaryKey ?? Array.Empty<string>())
        {
            if (!sort.Any(s => s.Selector.Equals(key, StringComparison.OrdinalIgnoreCase)))
                sort.Add(new SortingInfo { Selector = key });
        }

        var query = source;
        var first = true;
        foreach (var info in sort)
        {
            var parameter = System.Linq.Expressions.Expression.Parameter(typeof(T), "x");
            var member = Members.Access(parameter, info.Selector);
            var lambda = System.Linq.Expressions.Expression.Lambda(member, parameter);
            var methodName = first
                ? (info.Desc ? nameof(Queryable.OrderByDescending) : nameof(Queryable.OrderBy))
                : (info.Desc ? nameof(Queryable.ThenByDescending) : nameof(Queryable.ThenBy));
            var method = typeof(Queryable).GetMethods()
                .Single(m => m.Name == methodName && m.GetParameters().Length == 2)
                .MakeGenericMethod(typeof(T), member.Type);
            query = (IQueryable<T>)method.Invoke(null, new object[] { query, lambda });
            first = false;
        }
        return query;
    }

    private static IQueryable<T> ApplyPaging<T>(IQueryable<T> source, DataSourceLoadOptionsBase options)
    {
        if (options.Skip > 0)
            source = source.Skip(options.Skip);
        if (options.Take > 0)
            source = source.Take(options.Take);
        return source;
    }
}
