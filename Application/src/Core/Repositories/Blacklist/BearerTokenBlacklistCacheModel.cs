/*
 * Cache record of a blacklisted bearer token with its id and creation date.
 */
namespace Application.Core.Repositories.Blacklist;

public class BearerTokenBlacklistCacheModel
{
    public int Id { get; set; }

    public string Token { get; set; }

    public DateTime CreatedDate { get; set; }
}
