/*
 * Holds license limits (expiry date, tax number, serials and a user counter) together with the
 * flags that switch each check on. Every check passes when its flag is off.
 */
namespace Domain;

public class LicenseXml
{
    public DateTime? ExpireDate { get; set; }
    public string? Company { get; set; }
    public string? Nip { get; set; }
    public string? SerialERP { get; set; }
    public string? SerialLE { get; set; }
    public int Counter { get; set; } = 0;
    public bool CheckNip { get; set; } = false;
    public bool CheckSerial { get; set; } = false;
    public bool CheckCounter { get; set; } = false;
    public bool CheckExpireDate { get; set; } = false;

    /// <summary>
    /// With CheckCounter on and Counter 10, the limit is 12. Then 14 users gives 12 &gt;= 12 and
    /// returns false, while 13 users returns true.
    /// </summary>
    public bool CanCreateUser(int countOfSystemUsers)
    {
        if(CheckCounter && countOfSystemUsers - 2 >= GetValidCounter())
            return false;
        
        return true;
    }

    /// <summary>
    /// A disabled check or a Counter of 9999 yields 999999. Otherwise two is added to Counter.
    /// </summary>
    public int GetValidCounter()
    {
        var count = 999999;
        
        if(CheckCounter && Counter != 9999)
            count = Counter + 2;

        return count;
    }

    /// <summary>
    /// Hyphens and spaces are stripped from both values before they are compared, so "123-45 67"
    /// matches "1234567". Nip must be set whenever CheckNip is on.
    /// </summary>
    public bool IsValidNip(string nip)
    {
        if (CheckNip)
        {
            var licenseNip = Nip!.Replace("-", "").Replace(" ", "").Trim();
            var nipToCheck = nip.Replace("-", "").Replace(" ", "").Trim();
            return licenseNip == nipToCheck;
        }
        return true;
    }

    public bool IsValidExpireDate()
    {
        // Passes when the check is off, when no date is set, when the year is 2000 or earlier, or
        // when the date has not yet passed in local time.
        return !CheckExpireDate || ExpireDate == null || 
               ExpireDate.Value.Year <= 2000 || 
               !(ExpireDate < DateTime.Now);
    }
}
