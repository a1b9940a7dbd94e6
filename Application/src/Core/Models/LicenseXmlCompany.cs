/*
 * Extends a license with company id, name and NIP, and declares a Mapperly mapping that builds it
 * from a plain license.
 */
using System;
using Domain;
using Riok.Mapperly.Abstractions;
using System.Diagnostics.CodeAnalysis;

namespace Application.Core.Models;

public class LicenseXmlCompany : LicenseXml
{
    public Guid EPCompanyId { get; init; }
    public string EPCompanyName { get; init; } = string.Empty;
    public string EPCompanyNip { get; init; } = string.Empty;

}

[Mapper]
public static partial class LicenseXmlCompanyMapper
{
    /// <summary>
    /// Mapperly generates the body; with NotNullIfNotNull a null source yields null, otherwise the
    /// license fields are copied and the company values come from the extra arguments.
    /// </summary>
    [return: NotNullIfNotNull(nameof(source))]
    public static partial LicenseXmlCompany? ToBrokerLicense(this LicenseXml? source, Guid epCompanyId, string epCompanyName = null, string epCompanyNip = null);
}
