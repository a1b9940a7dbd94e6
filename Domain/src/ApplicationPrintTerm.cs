/*
 * Per-user-application copy of an application's print templates, built from ApplicationPrint rows
 * by CreateFromApplicationPrints.
 */
using Domain.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class ApplicationPrintTerm : BaseEntity
{
    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    [MaxLength(256)]
    public string Name { get; set; }
    public string PrintHtml { get; set; }
    public List<int> RoleIds { get; set; } = new List<int>();
    public List<int> GroupIds { get; set; } = new List<int>();
    public bool AddAcceptanceInfo { get; set; }

    /// <summary>
    /// Creates one term per print, in input order; an empty list gives an empty result.
    /// UserApplicationId stays 0, and each term shares the same RoleIds and GroupIds list instances
    /// as its source print.
    /// </summary>
    public static List<ApplicationPrintTerm> CreateFromApplicationPrints(List<ApplicationPrint> applicationPrints)
    {
        List<ApplicationPrintTerm> created = new List<ApplicationPrintTerm>();

        foreach (var print in applicationPrints)
        {
            created.Add(new ApplicationPrintTerm { Name = print.Name, PrintHtml = print.PrintHtml, RoleIds = print.RoleIds, GroupIds = print.GroupIds, AddAcceptanceInfo = print.AddAcceptanceInfo });
        }

        return created;
    }
}
