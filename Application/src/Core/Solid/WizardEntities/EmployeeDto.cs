/*
 * Pairs a user id with the id of that user's manager.
 */
namespace Application.Core.Solid.WizardEntities;

public class EmployeeDto
{
    public string UserId { get; set; }
    public string ManagerId { get; set; }
}
