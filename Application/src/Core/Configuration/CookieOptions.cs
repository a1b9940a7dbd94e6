/*
 * Cookie settings whose Expires is a count of minutes, defaulting to 14400, which is 10 days.
 */
using System;

namespace Application.Core.Configuration;

public class CookieOptions
{
    public CookieOptions()
    {
        Expires = 14400;
        SameSiteMode = 2;
        HttpOnly = true;
    }

    public bool Secure { get; set; }
    public bool HttpOnly { get; set; }
    public int Expires { get; set; }
    public int SameSiteMode { get; set; }
    public bool DisableCookieTokenAfterLogout { get; set; }

    public DateTime GetExpiresDate(bool minus = false)
    {
        // Zero or negative Expires falls back to 1 minute. With minus set, the result lies in the
        // past; for example, Expires 60 gives one hour ago in local time.
        var minutes = Expires > 0 ? Expires : 1;
        if (minus)
            minutes *= -1;
        return DateTime.Now.AddMinutes(minutes);
    }
}
