/*
 * Request body for a substantiation update: one required, validated string of at most 255
 * characters.
 */
using Domain;
using System.ComponentModel.DataAnnotations;

namespace Presentation.Controllers;

public class UpdateSubstantiationModel
{
    [Required]
    [MaxLength(255)]
    [StringValidator]
    public string Substantiation { get; set; }
}
