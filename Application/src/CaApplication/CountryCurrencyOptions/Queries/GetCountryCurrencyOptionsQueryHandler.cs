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
        var options = await _context.CountryCurrencyOptions.Where(x => x.CountryId == request.CountryId)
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
            // The entry at index i - 1 is the next newer option.
            var hasPrev = i > 0;

            // The newest option has a null EndDate. Each
            // EndDate is the day before the next newer start. For example, with starts on
            // 2024-03-10 and 2024-01-01, the older option ends on 2024-03-09.
            var brief = new CountryCurrencyOptionBrief
            {
                Id = option.Id,
                CurrencyCode = option.CurrencyCode,
                CurrencyName = option.CurrencyName,
                StartDate = option.StartDate.ToString(dateFormat),
                EndDate = !hasPrev ? null : options[i - 1].StartDate.AddDays(-1).ToString(dateFormat)
            };

            result.Add(brief);
        }

        return result;
    }
}
