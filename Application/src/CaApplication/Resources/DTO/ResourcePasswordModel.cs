/*
 * Wraps a password and converts implicitly back to that string; converting a null model throws,
 * because Password is read without a check.
 */
using MediatR;

namespace Application.CaApplication.Resources.DTO;

public record ResourcePasswordModel(string Password)
{
    public static implicit operator string(ResourcePasswordModel model)
    {
        return model.Password;
    }
}
