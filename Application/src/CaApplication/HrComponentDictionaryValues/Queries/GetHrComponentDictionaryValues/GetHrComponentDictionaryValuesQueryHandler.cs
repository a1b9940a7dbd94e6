/*
 * Returns the visible values of the dictionary linked to one HR component of the current user's
 * company, sorted by value. The handler first resolves the component's dictionary id within the
 * company. It stops with a not-found error or an invalid-element error, and only then queries that
 * dictionary's values.
 */
using Application.CaApplication.Common.Exceptions;
using Application.Core.Exceptions;
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponentDictionaryValues.Queries.GetHrComponentDictionaryValues
{
    public class GetHrComponentDictionaryValuesQueryHandler : IRequestHandler<GetHrComponentDictionaryValuesQuery, ICollection<HrComponentDictionaryValueBrief>>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;

        public GetHrComponentDictionaryValuesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
        {
            _context = context;
            _currentUserService = currentUserService;
        }

        public async Task<ICollection<HrComponentDictionaryValueBrief>> Handle(GetHrComponentDictionaryValuesQuery request,
            CancellationToken cancellationToken)
        {
            // Projects only the two columns needed, so the full component row is not loaded. A
            // component of another company is not found.
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            var hrComponent = await _context.HrComponents.Where(x => x.CompanyId == companyId)
                .Select(x => new {x.Id, x.HrComponentDictionaryId})
                .FirstOrDefaultAsync(x => x.Id == request.HrComponentId, cancellationToken);

            if (hrComponent == null)
                throw new NotFoundException("hrComponent", request.HrComponentId);

            // A component that has no dictionary is reported as an error, not as an empty list of
            // values.
            if (hrComponent.HrComponentDictionaryId == null)
                throw new SepException("Invalid element. Dictionary id doesn't exists:" + request.HrComponentId);

            // Hidden values are left out, so a dictionary whose values are all hidden gives an
            // empty list, not an error. Sorting is on the string Value, so order is by text: "10"
            // comes before "9".
            return await _context.HrComponentDictionaryValue
                .Where(x => x.HrComponentDictionaryId == hrComponent.HrComponentDictionaryId && !x.Hide)
                .Select(x => new HrComponentDictionaryValueBrief
                {
                    Id = x.Id,
                    Value = x.Value,
                    Description = x.Description
                })
                .OrderBy(x => x.Value)
                .ToListAsync(cancellationToken);
        }
    }
}
