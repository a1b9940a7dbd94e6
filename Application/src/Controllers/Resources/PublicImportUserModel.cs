/*
 * Flat import record for one user, holding names, a numeric foreign id, a blocked flag, contact
 * fields and identifiers, with the birth date kept as a string.
 */
namespace Application.Controllers.Resources;

public class PublicImportUserModel
{
    public string UserName    { get; set; }
    public string FirstName   { get; set; }
    public string LastName    { get; set; }
    public int    ForeignId   { get; set; }
    public bool   Blocked     { get; set; }
    public string Email       { get; set; }
    public string Phone       { get; set; }
    public string Pesel       { get; set; }
    public string LoginAd     { get; set; }
    public string BirthDate   { get; set; }
}
