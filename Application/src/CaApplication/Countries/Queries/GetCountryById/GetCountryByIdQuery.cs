/*
 * MediatR request carrying a single country id, answered with a CountryDetailsBrief; supports
 * positional deconstruction of that id.
 */
using MediatR;

namespace Application.CaApplication.Countries.Queries.GetCountryById;
public record GetCountryByIdQuery: IRequest<CountryDetailsBrief>
{
    public int Id {get; init;}

    public GetCountryByIdQuery(int Id)
    {
        this.Id = Id;
    }

    public void Deconstruct(out int Id)
    {
        Id = this.Id;
    }
}
