/*
 * Input for creating a user; user name, first and last name and email are required and
 * string-validated, the phone number has its own validator, and Pesel carries no attribute.
 */
using System.ComponentModel.DataAnnotations;
using Application.Core.Helpers.Validators;
using Domain;

namespace Application.Controllers.Resources
{
    public class CreateApplicationUserResource
    {
        [Required]
        [StringValidator]
        public string UserName { get; set; }

        [Required]
        [StringValidator]
        public string FirstName { get; set; }

        [Required]
        [StringValidator]
        public string LastName { get; set; }

        [Required]
        [StringValidator]
        public string Email { get; set; }

        [PhoneNumberValidator]
        public string PhoneNumber { get; set; }

        public string Pesel { get; set; }
    }
}
