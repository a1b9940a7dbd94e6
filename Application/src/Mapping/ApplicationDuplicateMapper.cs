/*
 * Declares an extension projecting domain Application queries into ApplicationDuplicate queries.
 */
#nullable enable

using System.Linq;
using Application.Applications.Duplication;
using Riok.Mapperly.Abstractions;

namespace Application.Mapping;

public static partial class ApplicationDuplicateMapper
{
    /// <summary>
    /// Both sides are IQueryable, so the projection stays part of the query.
    /// </summary>
    public static partial IQueryable<ApplicationDuplicate>? ProjectToDuplicate(this IQueryable<Domain.Application>? source);
}
