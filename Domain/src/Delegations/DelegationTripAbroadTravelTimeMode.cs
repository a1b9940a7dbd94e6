/*
 * Travel modes for trips abroad, with None at 0.
 */
namespace Domain.Delegations;

public enum DelegationTripAbroadTravelTimeMode
{
    None,
    Land,
    Aviation,
    Sea
}
