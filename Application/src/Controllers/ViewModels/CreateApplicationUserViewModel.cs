/*
 * Wraps a user resource with a password, a birth date and a company flag; Password and BirthDate
 * are marked Required for model validation.
 */
using System.ComponentModel.DataAnnotations;
using Application.Controllers.Resources;
using Domain.Common;

namespace Application.Controllers.ViewModels;

public class CreateApplicationUserViewModel
{
    public CreateApplicationUserResource User { get; set; }

    [Required]
    public string Password { get; set; }

    [Required]
    public UnixTimestamp BirthDate { get; set; }
    public bool AllowAddToCompany { get; set; }
}
