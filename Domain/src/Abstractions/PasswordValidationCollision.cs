/*
 * Password check results: None is 0 and Pesel is 5.
 */
namespace Domain.Abstractions;

public enum PasswordValidationCollision
{
    None = 0,
    FirstName = 1,
    LastName = 2,
    Email = 3,
    PhoneNumber = 4,
    Pesel = 5
}
