/*
 * Gives derived validators a shared date check: a string passes only when ToDateTime returns a
 * value for the yyyy-MM-dd format.
 */
using Domain.Helpers;
using FluentValidation;

namespace Application.CaApplication.Common.Models;

public abstract class BaseAbstractValidator<T> : AbstractValidator<T>
{
    protected bool BeAValidDate(string value)
    {
        var date = value.ToDateTime("yyyy-MM-dd");
        if (date == null)
        {
            return false;
        }

        return true;
    }
}
