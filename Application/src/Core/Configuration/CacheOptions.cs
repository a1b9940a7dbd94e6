
/*
 * All three cache settings are nullable, so each may be left unset.
 */
namespace Application.Core.Configuration;

public class CacheOptions
{
    public bool? DisableCache { get; set; }
    public int? UserScheduleLoadLimit { get; set; }
    public int? WorkTimeLoadLimit { get; set; }
}
