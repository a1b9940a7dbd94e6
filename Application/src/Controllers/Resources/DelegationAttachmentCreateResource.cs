/*
 * Upload input for a delegation attachment: description, section, file content as a string, name
 * and content type.
 */
namespace Application.Controllers.Resources;

using Domain;

public class DelegationAttachmentCreateResource
{
     public string Description { get; set; }

     public DelegationAttachmentDefinitionSection Section { get; set; }

     public string File { get; set; }

     public string Name { get; set; }
     
     public string ContentType { get; set; }
}
