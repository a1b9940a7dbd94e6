/*
 * A notification addressed to one user in one company, sent through a provider to a destination
 * and tied to a module; its text lives in a separate NotificationContent.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

public class Notification : BaseAuditableEntity
{
	public ApplicationUser User { get; set; }
	public string UserId { get; set; }

    public Company Company { get; set; }
    public Guid CompanyId { get; set; }

    public NotificationStatus Status { get; set; }

	public NotificationContent Content { get; set; }
	public int ContentId { get; set; }

	public NotificationModule Module { get; set; }	
	public NotificationProvider Provider { get; set; }
    public string Destination { get; set; }
    public string? Comment 
{ get; set; }

	public Notification() { }
	/// <summary>
	/// Builds the content from the three text arguments and starts the status at New, while
	/// ContentId stays 0 and Comment stays null; the parameterless constructor sets none of this.
	/// </summary>
	public Notification(
		string userId,
		Guid companyId,
		string title,
		string subTitle,
		string content,
		NotificationModule module,
		NotificationProvider provider,
		string destination
		)
	{
		UserId = userId;
        CompanyId = companyId;
		Content = new(title, subTitle, content);
		Module = module;
		Provider = provider;
		Destination = destination;
		Status = NotificationStatus.New;
    }
}
