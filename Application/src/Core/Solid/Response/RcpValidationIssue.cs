/*
 * Holds one validation issue, identified only by its string Code.
 */
namespace Application.Core.Solid.Response;

public class RcpValidationIssue
{
    public string Code { get; set; }
}
