/*
 * Keeps the Google API client's stored data inside one company's record, so a single serialized
 * value per company backs every key. Each call reloads the company by the constructor's id, throws
 * ArgumentNullException if it is missing, and persists through SaveChangesAsync on the shared
 * context.
 */
using Application.Abstractions;
using Domain;
using Domain.Abstractions;
using Google.Apis.Util.Store;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using System.Text.Json;
namespace Infrastructure.Google;

internal sealed class DbDataStore : IDataStore
{
    private readonly Guid companyId;
    private readonly IAppDbContext context;
    public DbDataStore(Guid companyId, IAppDbContext context)
    {
        this.companyId = companyId;
        this.context = context;
    }

    /// <summary>
    /// The key is ignored, so storing under any key overwrites the company's one value, and
    /// deleting any key clears it.
    /// </summary>
    public async Task StoreAsync<T>(string key, T value)
    {
        var company = await context.Companies.FirstOrDefaultAsync(x => x.Id == companyId);
        ArgumentNullException.ThrowIfNull(company);
        company.SetOAuth2Store(JsonSerializer.Serialize(value));
        await context.SaveChangesAsync();
    }

    public Task DeleteAsync<T>(string key)
    {
        return ClearAsync();
    }

    public async Task<T> GetAsync<T>(string key)
    {
        var company = await context.Companies.FirstOrDefaultAsync(x => x.Id == companyId);
        ArgumentNullException.ThrowIfNull(company);
        var data = company.GetOAuth2Store();
        // A missing or empty stored string gives default(T), such as null for a reference type,
        // instead of a deserialization error.
        if (string.IsNullOrEmpty(data))
        {
            return default;
        }

        return JsonSerializer.Deserialize<T>(data);
    }

    public async Task ClearAsync()
    {
        var company = await context.Companies.FirstOrDefaultAsync(x => x.Id == companyId);
        ArgumentNullException.ThrowIfNull(company);
        company.ClearOAuth2Store();
        await context.SaveChangesAsync();
    }
}
