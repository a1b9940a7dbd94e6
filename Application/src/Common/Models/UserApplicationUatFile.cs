/*
 * One UAT file name listed for a user application.
 */
namespace Application.Common.Models;

public sealed class UserApplicationUatFile
{
    public int UserApplicationId { get; set; }
    public string FileName { get; set; }
}
