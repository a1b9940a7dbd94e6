/*
 * Holds three independent boolean display settings for the contact module.
 */
namespace Application.Controllers.ViewModels;

public class ContactModuleViewModel
{
    public bool ContactShowPhoto { get; set; }
    public bool ContactHrElementsByGroup { get; set; }
    public bool ContactHrElementsCaptionFromPrint { get; set; }
}
