/*
 * Request body listing the ids of the applications to resend.
 */
namespace Application.CalendarResource;

public class ResendApplicationsToErpResource
{
    public List<int> Ids { get; set; }
}
