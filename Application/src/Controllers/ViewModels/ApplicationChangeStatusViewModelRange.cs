/*
 * Pairs one note with a list of integer ids; Ids starts as an empty list.
 */
namespace Application.Controllers.ViewModels;

public class ApplicationChangeStatusViewModelRange
{
    public string Note { get; set; }
    public ICollection<int> Ids { get; set; }

    public ApplicationChangeStatusViewModelRange()
    {
        Ids = new List<int>();
    }
}
