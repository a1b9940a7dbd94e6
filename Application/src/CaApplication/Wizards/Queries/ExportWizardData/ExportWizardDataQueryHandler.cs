/*
 * Builds the sections of the export wizard for one company. Roles, HR contact groups and
 * applications are read from the database and filtered by company id. The payroll section is a
 * fixed list. The four sections are built in turn on one shared context and kept in that order.
 * Any section that ends up with no items is then dropped.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Wizards.Queries.ExportWizardData;

public class ExportWizardDataQueryHandler : IRequestHandler<ExportWizardDataQuery, List<ExportWizardDataItem>>
{
    private readonly IAppDbContext _context;

    public ExportWizardDataQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<List<ExportWizardDataItem>> Handle(ExportWizardDataQuery request, CancellationToken cancellationToken)
    {
        var result = new List<ExportWizardDataItem>();

        // Each query is awaited before the next starts, because all of them share one EF Core
        // context, and a DbContext does not allow parallel operations.
        result.Add(await GetRoles(cancellationToken, request.CompanyId));
        result.Add(await GetHrDataItem(cancellationToken, request.CompanyId));
        result.Add(await GetApplicationItem(cancellationToken, request.CompanyId));
        result.Add(GetPayrollItem(cancellationToken, request.CompanyId));

        // Empty sections are removed here. A company with no roles and no applications would get
        // only the HR data and payroll sections. Payroll always has two items, so it is never
        // removed.
        return result.Where(c => c.Items.Count > 0).ToList();
    }

    /// <summary>
    /// Lists the company's roles as flat items with no children. Roles whose shortcut is "admin" or
    /// "importer" are left out.
    /// </summary>
    private async Task<ExportWizardDataItem> GetRoles(CancellationToken cancellationToken, Guid companyId)
    {
        var item = new ExportWizardDataItem()
        {
            Type = ExportWizardDataType.Roles,
            Header = "ADMINISTRATION.ROLES"
        };

        var roles = await _context.ApplicationRoles
            .Where(c => c.CompanyId == companyId)
            .Where(c => c.Shortcut != "admin" && c.Shortcut != "importer")
            .Select(c => new ExportWizardDataGroupedListItem()
            {
                Name = c.Name,
                Id = c.Id
            })
            .ToListAsync(cancellationToken);

        item.Items.AddRange(roles);

        return item;
    }

    private async Task<ExportWizardDataItem> GetHrDataItem(CancellationToken cancellationToken, Guid companyId)
    {

        // Each contact group comes back with its contacts as elements. An element's id is the HR
        // component model id, and its name is that model's name. Elements are sorted by name
        // inside the query, and groups are sorted by group name.
        var groups = await _context.HrComponentContactGroups
            .Where(g => g.CompanyId == companyId)
            .Select(g => new
            {
                GroupId = g.Id,
                GroupName = g.Name,
                Elements = g.HrComponentContacts
                    .Select(c => new
                    {
                        Id = c.HrComponentModelId,
                        Name = c.HrComponentModel.Name
                    }).OrderBy(c => c.Name).ToList()
            })
            .OrderBy(c => c.GroupName)
            .ToListAsync(cancellationToken);

        // Rows are keyed by group id and name together; anonymous types compare by value. A key
        // therefore merges only rows with the same id and name. Keys keep the order in which they
        // first appear, which is the name order from the query.
        var grouped = groups.ToLookup(t => new { GroupId = t.GroupId, GroupName = t.GroupName });
        var item = new ExportWizardDataItem()
        {
            Type = ExportWizardDataType.HrData,
            Header = "Dane kadrowe"
        };

        foreach (var group in grouped)
        {
            var dataItem = new ExportWizardDataGroupedListItem()
            {
                Id = group.Key.GroupId,
                Name = group.Key.GroupName
            };

            foreach (var element in group)
            {

                // Every element of every row under the key becomes a child of that group. They are
                // sorted by name again, which keeps the order within each row.
                foreach (var country in element.Elements.OrderBy(c => c.Name))
                {
                    dataItem.Children.Add(new ExportWizardDataGroupedListSubItem()
                    {
                        Id = country.Id,
                        Name = country.Name
                    });
                }
            }
            item.Items.Add(dataItem);
        }
        return item;
    }

    private async Task<ExportWizardDataItem> GetApplicationItem(CancellationToken cancellationToken, Guid companyId)
    {
        // Only applications in the company's active categories are read. The category named
        // "Wydarzenie z ERP" is left out. Rows are sorted by category name so that the lookup
        // below yields categories in that order.
        var applications = await _context.Applications
            .Where(a => a.Category.CompanyId == companyId)
            .Where(a => a.Category.Name != "Wydarzenie z ERP")
            .Where(a => a.Category.Active)
            .Select(a => new
            {
                Id = a.Id,
                CategoryId = a.CategoryId,
                CategoryName = a.Category.Name,
                Name = a.Name
            })
            .OrderBy(c => c.CategoryName)
            .ToListAsync(cancellationToken);

        // Each category becomes one item, keyed by id and name. Its applications become children,
        // sorted by application name.
        var grouped = applications.ToLookup(t => new { CategoryId = t.CategoryId, CategoryName = t.CategoryName });

        var item = new ExportWizardDataItem()
        {
            Type = ExportWizardDataType.Application,
            Header = "NAVIGATION.APPLICATIONS"
        };

        foreach (var group in grouped)
        {
            var category = new ExportWizardDataGroupedListItem()
            {
                Id = group.Key.CategoryId,
                Name = group.Key.CategoryName
            };

            foreach (var element in group.OrderBy(c => c.Name))
            {
                category.Children.Add(new ExportWizardDataGroupedListSubItem()
                {
                    Id = element.Id,
                    Name = element.Name
                });
            }
            item.Items.Add(category);
        }

        return item;
    }

    /// <summary>
    /// Builds the payroll section from constants without touching the database. Both of its entries
    /// are always present, whatever the company.
    /// </summary>
    private ExportWizardDataItem GetPayrollItem(CancellationToken cancellationToken, Guid companyId)
    {
        var salaryPayment = new ExportWizardDataItem()
            {
                Type = ExportWizardDataType.Payroll,
                Header = "NAVIGATION.SALARIES",
                Items =
                {
                    new ExportWizardDataGroupedListItem
                    {
                        Id = 1,
                        Name = "Pasek wynagrodzeń"
                    },
                    new ExportWizardDataGroupedListItem
                    {
                        Id = 2,
                        Name = "Karta wynagrodzeń"
                    }
                }
            };
        return salaryPayment;
    }
}
