/*
 * Carries a single CipherCardId string, marked Required for model validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Controllers.ViewModels;

public class LoginByCardViewModel
{
    [Required]
    public string CipherCardId { get; set; }
}
