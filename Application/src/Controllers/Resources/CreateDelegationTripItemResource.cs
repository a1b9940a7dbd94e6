/*
 * Empty request resource that carries no fields.
 */
namespace Application.Controllers.Resources;

public class CreateDelegationTripItemResource
{
}
