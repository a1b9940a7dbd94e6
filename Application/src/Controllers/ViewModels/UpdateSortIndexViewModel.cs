/*
 * Request body for moving an HR component from one sort position to another.
 */
namespace Application.Controllers.ViewModels;

public class UpdateSortIndexViewModel
{
    public int PreviousIndex { get; set; }
    public int CurrentIndex { get; set; }
    public int HrComponentId { get; set; }
}
