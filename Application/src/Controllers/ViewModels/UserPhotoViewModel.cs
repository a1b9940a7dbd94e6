/*
 * Request body with a cropped photo, held as a string, for a given user.
 */
namespace Application.Controllers.ViewModels;

public class UserPhotoViewModel
{
    public string CroppedPhoto { get; set; }
    public string UserId { get; set; }
}
