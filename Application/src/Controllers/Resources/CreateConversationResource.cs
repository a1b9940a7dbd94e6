/*
 * Requests a new conversation, optionally linked to an application id.
 */
namespace Application.Controllers.Resources;

public class CreateConversationResource
{
    public int? ApplicationId { get; set; }
}
