/*
 * Builds a flat export row for one user, scoped to a single company. The parameterless constructor
 * leaves every field at its default for serializers.
 */
using Application.DomainExtensions;
using Domain;

namespace Application.Controllers.ViewModels;

public class PublicUserExportView
{
    public PublicUserExportView()
    {
    }

    public PublicUserExportView(ApplicationUser user, Guid companyId, int? cardModelId)
    {
        Id = user.Id;
        DisplayName = user.DisplayName;
        // Email, card value, foreign id and manager are all looked up for the given companyId, not
        // taken globally.
        Email = user.GetEmail(companyId);
        Pesel = user.Pesel;
        // Without a card model id, CardId is an empty string rather than null.
        CardId = cardModelId != null ? user.TryGetHrValue(companyId, cardModelId, null) : string.Empty;
        // Takes the first foreign id registered for this company; with none, ForeignId stays null.
        ForeignId = user.ForeignIds.FirstOrDefault(x => x.CompanyId == companyId)?.ForeignId;
        ManagerId = user.GetCompanyRef(companyId)?.ManagerId;
        ForExport = user.ForExport;
    }

    public string Id { get; set; }
    public string DisplayName { get; set; }
    public string Email { get; set; }
    public string Pesel { get; set; }
    public string CardId { get; set; }
    public string ManagerId { get; set; }
    public int? ForeignId { get; set; }
    public bool ForExport { get; set; }
}
