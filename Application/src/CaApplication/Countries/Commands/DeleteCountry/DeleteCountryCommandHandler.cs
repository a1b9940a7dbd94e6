/*
 * Deletes a country by id and reports the outcome as a Result instead of throwing. Exceptions
 * raised inside the try are caught.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain.Common;
using EntityFramework.Exceptions.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Countries.Commands.DeleteCountry;

public class DeleteCountryCommandHandler : IRequestHandler<DeleteCountryCommand, Result>
{
    private IAppDbContext _context;
    private ILogger<DeleteCountryCommandHandler> _logger;

    public DeleteCountryCommandHandler(IAppDbContext context, ILogger<DeleteCountryCommandHandler> logger)
    {
        _context = context;
        _logger = logger;
    }

    public async Task<Result> Handle(DeleteCountryCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var entity = await _context.Countries.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
            if (entity == null)
            {
                throw new NotFoundException("country", request.Id);
            }

            _context.Countries.Remove(entity);

            await _context.SaveChangesAsync(cancellationToken);

            return Result.Success();
        }
        catch (Exception ex)
        {
            // EntityFramework.Exceptions raises ReferenceConstraintException when saving violates
            // a foreign key, here meaning other rows still reference the country. That case
            // becomes a BadRequest failure.
            if (ex is ReferenceConstraintException)
            {
                return Result.Failure("Country is already used in some applications, and cannot be deleted.",
                    HttpStatusCode.BadRequest);
            }

            // Any other exception is logged and returned as an InternalServerError failure
            // carrying its message.
            _logger.LogError(ex, ex.Message);
            return Result.Failure(ex.Message, HttpStatusCode.InternalServerError);
        }
    }
}
