/*
 * Carries license data: company, optional Unix expiry timestamp, tax number, two serial strings
 * and a counter.
 */
using Domain.Common;

namespace Application.Core.Solid.WizardEntities;

public class WizardLicenseDto
{
    public string? Company { get; set; }

    public UnixTimestamp? ExpireDate { get; set; }

    public string? Nip { get; set; }

    public string? SerialERP { get; set; }

    public string? SerialLE { get; set; }

    public int Counter { get; set; }
}
