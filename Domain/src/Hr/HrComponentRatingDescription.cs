/*
 * Holds one rating description text, required and limited to 100 characters. It can be linked to
 * an HR component model by an optional id.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.Hr;

public class HrComponentRatingDescription {


    public int Id { get; set; }

    public int? HrComponentModelId { get; set; }
    public HrComponentModel? HrComponentModel { get; set; }

    [Required]
    [MaxLength(100)]
    public string Description { get; set; }
}
