/*
 * Request to create a delegation option for a country; handling it yields an int, and StartDate
 * arrives as yyyy-MM-dd text.
 */
using MediatR;

namespace Application.CaApplication.CountryDelegationOptions.Commands.CreateCountryDelegationOption;

public class CreateCountryDelegationOptionCommand : IRequest<int>
{
    public int CountryId { get; set; }

    public decimal DelegationAllowance { get; set; }

    public decimal DelegationAccommodationLimit { get; set; }

    public string StartDate { get; set; }
}
