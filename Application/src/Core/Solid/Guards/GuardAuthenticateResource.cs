/*
 * Pairs a string Code with a Module value in plain settable properties.
 */
using Domain.Enums;

namespace Application.Core.Solid.Guards;

public class GuardAuthenticateResource
{
    public string Code { get; set; }
    public Module Module { get; set; }
}
