namespace Domain;

/// <summary>
/// A one-time token sent by email that lets its holder act on one request; the other fields carry
/// what the action needs.
/// </summary>
public class UserApplicationEmailToken
{
    public int Id { get; set; }
    public Guid Token { get; set; }
    public Guid Guid { get; set; }
    public UserApplicationEmailTokenType TokenType { get; set; }
    public UserApplicationEmailTokenType Type { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;

    public Guid CompanyId { get; set; }
    public Guid ApplicationUserId { get; set; }
    public int? ApplicationLineId { get; set; }
    public NoteFieldOptions ValueBool { get; set; }
    public NoteFieldOptions ValueString { get; set; }

    public int ApplicationId { get; set; }
    public UserApplication Application { get; set; }

    public int? ApplicationEmailActivityId { get; set; }
    public ApplicationEmailActivity? ApplicationEmailActivity { get; set; }
}
