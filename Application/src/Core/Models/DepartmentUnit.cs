namespace Application.Core.Models
{
    /// <summary>
    /// Lightweight record for department unit data
    /// </summary>
    public record DepartmentUnit(int Id, string Name);
}
