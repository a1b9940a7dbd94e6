using Application.Abstractions;
using Microsoft.EntityFrameworkCore;
using MediatR;

namespace Application.CaApplication.CountryCurrencyOptions.Queries;

public class GetCountryCurrencyOptionsQueryHandler : IRequestHandler<GetCountryCurrencyOptionsQuery, ICollection<CountryCurrencyOptionBrief>>
{
    private readonly IAppDbContext _context;

    public GetCountryCurrencyOptionsQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<ICollection<CountryCurrencyOptionBrief>> Handle(GetCountryCurrencyOptionsQuery request, CancellationToken cancellationToken)
    {
        // Newest first, so each option's successor in time is the entry just before it in this
        // list.
        var options = await _context.CountryCurrencyOptions.Where(x => x.CurrencyId == request.CountryId)
            .OrderByDescending(x => x.StartDate)
            .Select(x => new
            {
                x.Id,
                CurrencyName = x.Currency.Name,
                CurrencyCode = x.Currency.Code,
                x.StartDate
            }).ToListAsync(cancellationToken);

        var result = new List<CountryCurrencyOptionBrief>();
        var dateFormat = "yyyy-MM-dd";

        for (int i = 0; i < options.Count; i++)
        {
            var option = options[i];
            // The entry at index i + 1 is the next older option.
            var hasPrev = i + 1 < options.Count;

            // The newest option has a null StartDate, and the oldest has a null EndDate. Each
            // EndDate is the day before the next older start. For example, with starts on
            // 2024-03-10 and 2024-01-01, the newer option ends on 2023-12-31.
            var brief = new CountryCurrencyOptionBrief
            {
                Id = option.Id,
                CurrencyCode = option.CurrencyCode,
                CurrencyName = option.CurrencyName,
                StartDate = i != 0 ? option.StartDate.ToString(dateFormat) : null,
                EndDate = !hasPrev ? null : options[i + 1].StartDate.AddDays(-1).ToString(dateFormat)
            };

            result.Add(brief);
        }

        return result;
    }
}
