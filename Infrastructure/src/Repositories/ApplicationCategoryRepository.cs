using Application.Abstractions;
using Application.Core;
using Domain;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

/// <summary>
/// Request categories; changes are only tracked, the caller saves them.
/// </summary>
internal sealed class ApplicationCategoryRepository : IApplicationCategoryRepository
{
    private readonly IAppDbContext _context;

    public ApplicationCategoryRepository(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Create(ApplicationCategory category)
        => await _context.ApplicationCategories.AddAsync(category);

    /// <summary>
    /// The relations are the category's requests, which decide whether it may be removed.
    /// </summary>
    public Task<ApplicationCategory> Find(int id, bool includeRelations = false)
    {
        var query = _context.ApplicationCategories.AsQueryable();
        if (includeRelations)
            query = query.Include(c => c.Applications);
        return query.FirstOrDefaultAsync(c => c.Id == id);
    }

    public void Remove(ApplicationCategory category)
        => _context.ApplicationCategories.Remove(category);
}
