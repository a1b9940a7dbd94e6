/*
 * Holds the title, subtitle and body of a notification; the parameterless constructor leaves all
 * three null.
 */
using Domain.Abstractions;

namespace Domain;

public class NotificationContent : BaseAuditableEntity
{
	public string Title { get; set; }
    public string SubTitle { get; set; }
    public string Content { get; set; }

	public NotificationContent() { }

	public NotificationContent(
		string title, 
		string subTitle,
		string content) 
	{
		Title = title;
		SubTitle = subTitle;
		Content = content;
	}
}
