/*
 * Contract exposing optional personal fields: first and last name, email, phone number and Pesel.
 */
namespace Domain.Abstractions
{
    public interface IPasswordValidation
    {
        string? FirstName { get; set; }
        string? LastName { get; set; }
        string? Email { get; set; }
        string? PhoneNumber { get; set; }
        string? Pesel { get; set; }
    }
}
