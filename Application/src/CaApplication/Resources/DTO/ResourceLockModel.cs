/*
 * Adds the target Ids to the password model and inherits its implicit conversion to the password
 * string.
 */
using MediatR;

namespace Application.CaApplication.Resources.DTO;

public record ResourceLockModel(int[] Ids, string Password) : ResourcePasswordModel(Password);
