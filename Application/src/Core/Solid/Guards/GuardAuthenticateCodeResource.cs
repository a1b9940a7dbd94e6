/*
 * A settable holder for a single Module value, with no other data or behavior.
 */
using Domain.Enums;

namespace Application.Core.Solid.Guards;

public class GuardAuthenticateCodeResource
{
    public Module Module { get; set; }
}
