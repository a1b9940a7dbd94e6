/*
 * Per-user, per-company token record for one Module. Both constructors start it Active with
 * CreatedDate taken from the local clock (DateTime.Now). The shorter constructor leaves Token
 * null; the longer one chains to it and then stores the token string.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Enums;

namespace Domain;

public class GuardToken
{
    public int Id { get; set; }

    [Required]
    public string UserId { get; set; }

    public ApplicationUser User { get; set; }

    public Guid CompanyId { get; set; }

    public Company Company { get; set; }

    public Module Module { get; set; }

    public bool Active { get; set; }

    public string? Token { get; set; }

    public DateTime CreatedDate { get; set; }

    public GuardToken(Module module, string userId, Guid companyId)
    {
        Module = module;
        UserId = userId;
        CompanyId = companyId;
        Active = true;
        CreatedDate = DateTime.Now;
    }

    public GuardToken(Module module, string userId, Guid companyId, string token) : this(module, userId, companyId)
    {
        Token = token;
    }
}
