/*
 * Identifies an HR event to delete by Guid and employee; the response adds a status flag and error
 * text.
 */
namespace Application.Core.Models;

public class HrEventDataDelete
{
    public Guid Guid { get; set; }
    public int EmployeeId { get; set; }
}

public class HrEventDataDeleteResponse : HrEventDataDelete
{
    public bool Status { get; set; }
    public string Error { get; set; }
}
