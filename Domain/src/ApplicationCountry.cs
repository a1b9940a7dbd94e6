/*
 * Join entity linking one application to a country; CountryId is nullable, so a row may have no
 * country.
 */
using Domain.Abstractions;

namespace Domain;

public class ApplicationCountry : BaseEntity
{
    public int ApplicationId { get; set; }
    public Application Application { get; set; }
    public int? CountryId { get; set; }
    public Country Country { get; set; }
}
