/*
 * Holds a company's news post with its access lists, comments, per-user data, image and
 * attachments. Create and Modify assign the fields, rebuild the three access lists from id
 * sequences and then call UpdateStatus, so Status matches the publication window as of that call.
 * A non-empty base64 string goes to SetImage(string), which decodes it and passes the bytes to
 * SetImage(byte[]) to be wrapped in a NewsImage. GetResourceAccess turns the access lists and the
 * creator into an access rule.
 */
using Domain.Abstractions;
using Domain.Auth;
using Domain.Enums;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Domain;

public class News : BaseEntity, IAccessCheckable
{
	/// <summary>
	/// Backing list for Attachments; callers see a read-only wrapper and can change it only through
	/// the three attachment methods.
	/// </summary>
	readonly List<NewsAttachment> _attachments = [];

	public ICollection<NewsComment> Comments { get; set; } = new List<NewsComment>();
    public ICollection<NewsWatched> Watched { get; set; } = new List<NewsWatched>();
    public ICollection<NewsRoleAccess> AccessRoles { get; set; } = new List<NewsRoleAccess>();
    public ICollection<NewsGroupAccess> AccessGroups { get; set; } = new List<NewsGroupAccess>();
    public ICollection<NewsUserAccess> AccessUsers { get; set; } = new List<NewsUserAccess>();

    public ICollection<NewsUserPersonalization> UserPersonalizations { get; set; } = new List<NewsUserPersonalization>();
    public Guid CompanyId { get; private set; }

	[Required]
	[MaxLength(1024)]
	[JsonInclude]
	public string Title { get; private set; }

	[Required]
	[MaxLength(9999999)]
	[JsonInclude]
	public string Content { get; private set; }

	public NewsType Type { get; private set; }	
	public NewsPriority Priority { get; private set; }
	public NewsStatus Status { get; private set; }
	public DateTime? PublishedAt { get; private set; }	
	public DateTime? PublishedTo { get; private set; }	
	public DateTime CreatedAt { get; private set; }
	[MaxLength(36)]
	public string? CreatorId { get; private set; }
	public DateTime? ModifiedAt { get; private set; }
	[MaxLength(36)]
	public string? ModifierId { get; private set; }	
	public NewsImage? Image { get; private set; }
	public IReadOnlyCollection<NewsAttachment> Attachments => _attachments.AsReadOnly();

	private News() { }

	public static News Create(
		Guid companyId,
		string title, 
		string content, 
		NewsType type, 
		NewsPriority priority, 
		DateTime? publishedAt, 
		DateTime? publishedTo, 
		string creatorId, 
		string imageBase64,
		IEnumerable<int>? allowedGroupIds = null, 
		IEnumerable<int>? allowedRoleIds = null, 
		IEnumerable<string>? allowedUserIds = null)
	{
		// A null id sequence gives an empty access list rather than null; CreatedAt uses local
		// time.
		var newItem = new News { 
			CompanyId = companyId,
			Title = title, 
			Content = content, 
			Type = type, 
			Priority = priority, 
			PublishedAt = publishedAt, 
			PublishedTo = publishedTo, 
			CreatedAt = DateTime.Now, 
			CreatorId = creatorId,
			AccessGroups = allowedGroupIds?.Select(x => new NewsGroupAccess { GroupId = x }).ToList() ?? [],
			AccessRoles = allowedRoleIds?.Select(x => new NewsRoleAccess { RoleId = x }).ToList() ?? [],
			AccessUsers = allowedUserIds?.Select(x => new NewsUserAccess { UserId = x }).ToList() ?? []
		};
		// Must run after PublishedAt and PublishedTo are assigned, since Status is derived from
		// them.
		newItem.UpdateStatus();		
		// A null or empty string leaves Image unset; a malformed one throws ArgumentException from
		// SetImage, so no News is returned.
		if (!string.IsNullOrEmpty(imageBase64))
		{
			newItem.SetImage(imageBase64);
		}		
		return newItem;
	}

	public void Modify(
		string title, 
		string content, 
		NewsType type, 
		NewsPriority priority, 
		DateTime? publishedAt, 
		DateTime? publishedTo, 
		string modifierId,
		string imageBase64,
		IEnumerable<int>? allowedGroupIds = null,
		IEnumerable<int>? allowedRoleIds = null,
		IEnumerable<string>? allowedUserIds = null) 
	{
		Title = title;
		Content = content;
		Type = type;
		Priority = priority;
		PublishedAt = publishedAt;
		PublishedTo = publishedTo;
		ModifiedAt = DateTime.Now;
		ModifierId = modifierId;

		// Lists are replaced, not merged, and null removes every entry of that kind. Example: a
		// post shared with groups 1 and 2 and then modified with allowedGroupIds = [3] keeps only
		// group 3.
		AccessGroups = allowedGroupIds?.Select(x => new NewsGroupAccess { GroupId = x }).ToList() ?? [];
		AccessRoles = allowedRoleIds?.Select(x => new NewsRoleAccess { RoleId = x }).ToList() ?? [];
		AccessUsers = allowedUserIds?.Select(x => new NewsUserAccess { UserId = x }).ToList() ?? [];
		UpdateStatus();
		// Unlike Create, an empty string here clears the existing image, so callers that want to
		// keep the image must pass it again.
		if (!string.IsNullOrEmpty(imageBase64))
		{
			SetImage(imageBase64);
		}
		else
		{
			Image = null;
		}
	}

	/// <summary>
	/// Ustawia obraz na podstawie wejściowego obrazu png jako base64
	/// </summary>
	/// <param name="imageBase64">Wejściowy obraz png jako base64</param>
	/// <exception cref="ArgumentException"></exception>
	public void SetImage(string imageBase64)
	{
		ReadOnlySpan<char> span = imageBase64;

		// Remove Data URL prefix if present		
		if (span.StartsWith("data:image/png;base64,", StringComparison.OrdinalIgnoreCase))
		{
			// Only the PNG data-URL prefix is stripped, ignoring case; any other prefix stays, and
			// its ':' and ';' characters make decoding fail with ArgumentException.
			span = span["data:image/png;base64,".Length..];
		}

		try
		{
			// A null input becomes an empty span, decodes to zero bytes and is rejected by
			// SetImage(byte[]) with ArgumentException; a bare prefix with no data ends the same
			// way.
			byte[] imageBytes = Convert.FromBase64String(span.ToString());
			SetImage(imageBytes);
		}
		catch (FormatException)
		{
			throw new ArgumentException("Invalid Base64 string.", nameof(imageBase64));
		}
	}

	/// <summary>
    /// Ustawia obraz na podstawie wejściowej tablicy bajtów
    /// </summary>
	/// <param name="imageByteArray"></param>
	/// <exception cref="ArgumentException"></exception>
	public void SetImage(byte[] imageByteArray)
	{
		if (imageByteArray == null || imageByteArray.Length == 0)
		{
			throw new ArgumentException("Image byte array cannot be null or empty.", nameof(imageByteArray));
		}

		Image = NewsImage.Create(imageByteArray);
	}

	public void AddAttachment(NewsAttachment attachment) => _attachments.Add(attachment);
	
	public void AddAttachments(IEnumerable<NewsAttachment> attachments) => _attachments.AddRange(attachments);
	public void RemoveAttachment(NewsAttachment attachment) => _attachments.Remove(attachment);

	/// <summary>
	/// Cases are tested in order against local time: no PublishedAt gives Draft; a future
	/// PublishedAt gives Planned even if PublishedTo has passed; a started window with no end or an
	/// end not yet passed gives Published; a started window whose end has passed gives
	/// AfterPublishing. Example at 12:00: 09:00 to 11:00 gives AfterPublishing, and 09:00 to 13:00
	/// gives Published. The result is stored and stays until this runs again.
	/// </summary>
	public void UpdateStatus()
	{
		var currentDate = DateTime.Now;
		if (PublishedAt == null && PublishedTo == null ||
			PublishedAt == null && PublishedTo != null)
		{
			Status = NewsStatus.Draft;
		}
		else if (PublishedAt != null && PublishedAt > currentDate)
		{
			Status = NewsStatus.Planned;
		}
		else if (PublishedAt != null && PublishedAt <= currentDate && (PublishedTo == null || PublishedTo >= currentDate))
		{
			Status = NewsStatus.Published;
		}
		else if (PublishedTo != null && PublishedTo < currentDate)
		{
			Status = NewsStatus.AfterPublishing;
		}
		else
		{
			throw new Exception($"News status could not be calculated. State: {nameof(PublishedAt)} = {PublishedAt}, {nameof(PublishedTo)} = {PublishedTo}, now = {currentDate}");
		}
	}

    /// <summary>
    /// Usuwa obraz wiadomości
    /// </summary>
    public void ClearImage()
    {
        Image = null;
    }

    /// <summary>
    /// Default behaviour is Public with the creator as owner; the ids go into immutable hash sets,
    /// so duplicates collapse to one.
    /// </summary>
    public ApplicationAccessRule GetResourceAccess(string? accessType = null)
    {
        return new ApplicationAccessRule()
        {
            DefaultBehaviour = ApplicationAccessDefaultBehaviour.Public,
            OwnerId = CreatorId,
            AllowedGroupIds = AccessGroups.Select(g => g.GroupId).ToImmutableHashSet(),
            AllowedRoleIds = AccessRoles.Select(g => g.RoleId).ToImmutableHashSet(),
            AllowedUserIds = AccessUsers.Select(g => g.UserId).ToImmutableHashSet()
        };
    }
}
