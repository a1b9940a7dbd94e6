/*
 * Serves the salary configuration editor and payslip data for the caller's company; the whole
 * controller needs the CanSalary policy. CompanyColumns, CompanyRows and CompanyElements build
 * queries that start at the company's sections and descend through columns, rows and elements, and
 * most edit endpoints find their target through them, so ids outside the company give NotFound.
 * Create endpoints place a new item after its siblings by taking the highest existing order plus
 * one. HasPermissionToUser decides which employees' payroll a caller may view. MapPayroll turns
 * cached payroll values into one element value. Reads project straight into
 * HistoryDataController.Grid types inside the database query.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories.Payroll;
using Application.Core.Solid.Cache;
using Application.Core.Solid.Guards;
using Application.Core.Solid.WizardEntities;
using Application.DomainExtensions;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.SalaryConfigurations;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers
{
    [Authorize(Policy = AuthRoles.CanSalary)]
    [Route("api/[controller]")]
    [ApiController]
    public partial class SalaryController : CoreController
    {
        /// <summary>
        /// Shared by every action; each write endpoint saves its own changes before returning.
        /// </summary>
        private readonly IAppDbContext _context;
        private readonly ICache _cache;
        /// <summary>
        /// Source of the cached PayrollValueCacheModel rows that GetPayslipList filters by user and
        /// period.
        /// </summary>
        private readonly ICacheService<PayrollValue, PayrollValueCacheModel> _payrollCache;
        private readonly IRepositoryWrapper _repository;
        private readonly IGuard _guard;
        private readonly IWizardManager _wizardManager;

        public SalaryController(IAppDbContext context, ICache cache, ICacheService<PayrollValue, PayrollValueCacheModel> payrollCache, IRepositoryWrapper repository, IGuard guard, IWizardManager wizardManager)
        {
            _context = context;
            _cache = cache;
            _payrollCache = payrollCache;
            _repository = repository;
            _guard = guard;
            _wizardManager = wizardManager;
        }

        /// <summary>
        /// A blank target id returns false at once. With the all-users permission, the allowed ids
        /// are every structure user of the company taken from the cache. Otherwise they come from
        /// the structure built around the owner. The result is true only if the target id is in
        /// that list.
        /// </summary>
        private bool HasPermissionToUser(Guid companyId, string owner, string userId)
        {
            if (string.IsNullOrWhiteSpace(userId)) return false;

            List<string> ids;
            if (CanSalaryAllUsers())
            {
                ids = _cache.GetStructureUsers(companyId, true).Select(c => c.Id).ToList();
            }
            else
            {
                // FindUser's result goes into BuildUserStructure without a null check here.
                var user = _cache.FindUser(owner);
                ids = _repository.User.BuildUserStructure(companyId, user,
                    false, false, true, true).GetUserIds(true, true);
            }


            // List<string>.Contains uses ordinal string equality, so ids must match exactly,
            // including case.
            return ids.Contains(userId);
        }

        /// <summary>
        /// Returned as IQueryable, so callers add their own filters and the whole chain runs as one
        /// database query.
        /// </summary>
        private IQueryable<SalaryConfigurationColumn> CompanyColumns()
        {
            return _context.SalaryConfigurationSections
                .Where(s => s.CompanyId == GuidCompanyId)
                .SelectMany(s => s.Columns);
        }

        private IQueryable<SalaryConfigurationRow> CompanyRows()
        {
            return CompanyColumns().SelectMany(c => c.Rows);
        }

        private IQueryable<SalaryConfigurationRowElement> CompanyElements()
        {
            return CompanyRows().SelectMany(r => r.Elements);
        }

        /// <summary>
        /// Month == 0 and Year == 0 pick payroll values that are not tied to a specific month; only
        /// rows with a non-null Value count.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanSalary)]
        [HttpGet("payslip/period")]
        public async Task<IActionResult> GetPeriods([FromQuery] PayslipFilter filter)
        {
            // Missing dates become DateTime.MinValue, so every entry still gets a two-date name.
            var payrollValues = await _context.PayrollValues
                .Where(c => c.CompanyId == GuidCompanyId && c.CompanyStructureId == filter.CompanyStructureId
                            && c.Month == 0 && c.Year == 0
                            && c.Value != null && c.ComponentModelId == filter.ElementId)
                .Select(c => new 
                {
                    StartDate = c.StartDate ?? DateTime.MinValue,
                    EndDate = c.EndDate ?? DateTime.MinValue
                })
                .ToListAsync();

            // The name is built in memory after ToListAsync. The ":d" format uses the current
            // culture's short date, e.g. "01.03.2024 - 31.03.2024" under a Polish culture.
            var data = payrollValues.Select(c => new
            {
                c.StartDate,
                c.EndDate,
                Name = $"{c.StartDate:d} - {c.EndDate:d}"
            });

            return Ok(data);
        }

        /// <summary>
        /// Handles only the Element type. For any other type it returns null and leaves
        /// payrollValue null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Performance",
            "CA1854:Prefer the 'IDictionary.TryGetValue(TKey, out TValue)' method",
            Justification = "<Oczekujące>")]
        private UserHrElementValue? MapPayroll(SalaryConfigurationRowElementType elementType, int? hrComponentId,
            int? parentId, CalculateType? calculateType, ApplicationUser user, Guid companyId, DateTime dateTime,
            List<PayrollValueCacheModel> payrolls, out double? payrollValue)
        {
            // The out value is set first so that every return path leaves it defined.
            payrollValue = null;
            if (elementType == SalaryConfigurationRowElementType.Element)
            {
                //Pobranie wartoh́ci
                var value = user.GetElementValueByHrElementId(companyId, dateTime, hrComponentId,
                    parentId, out var startDate, out var endDate);

                //Pobranie agregowanego payroll
                var payrollValues = payrolls
                    .Where(c => c.ComponentModelId == hrComponentId)
                    .Select(c => c.Value).ToList();

                // Stays null when calculateType is null or matches no case below; the HR element
                // value is then used.
                double? payroll = null;
                //Kalkulacja
                switch (calculateType)
                {
                    // Values 100 and 250 give 350; an empty list gives 0.
                    case CalculateType.Sum:
                        payroll = payrollValues.DefaultIfEmpty(0).Sum();
                        break;
                    // Takes the last value in cache order; an empty list gives the element type's
                    // default.
                    case CalculateType.Last:
                        payroll = payrollValues.LastOrDefault();
                        break;
                    // Values 100 and 250 give 175. DefaultIfEmpty(0) makes an empty list average
                    // to 0 instead of throwing.
                    case CalculateType.Average:
                        payroll = payrollValues.DefaultIfEmpty(0).Average();
                        break;
                    // DefaultIfEmpty() with no argument turns an empty list into the type's
                    // default, so Max and Min return that default rather than throwing.
                    case CalculateType.Max:
                        payroll = payrollValues.DefaultIfEmpty().Max();
                        break;
                    case CalculateType.Min:
                        payroll = payrollValues.DefaultIfEmpty().Min();
                        break;
                }

                payrollValue = payroll;
                // The payroll figure wins only when its absolute value is above 0.0001, so 0 or
                // 0.00005 falls back to the HR value. The invariant culture always writes a dot,
                // e.g. "1234.5".
                var userHrElementValue = new UserHrElementValue
                {
                    Value = payroll.HasValue && Math.Abs(payroll.Value) > 0.0001
                        ? payroll.Value.ToString(CultureInfo.InvariantCulture)
                        : value,
                    ElementId = hrComponentId,
                    ParentId = parentId
                };

                return userHrElementValue;
            }

            return null;
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpGet("configuration/column/{sectionId}")]
        public async Task<IActionResult> GetColumns(int sectionId)
        {
            // A section id from another company yields an empty list, not 404, because
            // CompanyColumns already excludes it.
            var columns = await CompanyColumns().Where(c => c.SalaryConfigurationSectionId == sectionId)
                .Select(c => new HistoryDataController.Grid.Column()
                {
                    Order = c.Order,
                    Title = c.Title,
                    Id = c.Id,
                    CanDelete = c.CanDelete,
                    ColumnWidth = c.Flex,
                    Rows = c.Rows.Select(r => new HistoryDataController.Grid.Row()
                    {
                        Order = r.Order,
                        Title = r.Title,
                        Id = r.Id,
                        Discriminator = r.Discriminator,
                        Elements = r.Elements.Select(e => new HistoryDataController.Grid.Element()
                        {
                            ColumnWidth = e.Flex,
                            Order = e.Order,
                            Id = e.Id,
                            Title = e.HrComponent != null ? e.HrComponent.Name : string.Empty,
                            ElementId = e.HrComponentId,
                            FullPath = e.HrComponent != null ? e.HrComponent.FullPath : string.Empty,
                            ParentId = e.ParentId,
                            HideZeroValues = e.HideZeroValues,
                            CalculateType = e.CalculateType != null ? e.CalculateType.ToString() : string.Empty,
                            Type = e.Type.ToString()
                        }).ToList()
                    }).ToList()
                }).ToListAsync();

            return Ok(columns);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/column/flex")]
        public async Task<IActionResult> ChangeColumnFlex([FromBody] ChangeFlexModel model)
        {
            var columns = await CompanyColumns().FirstOrDefaultAsync(c => c.Id == model.Id);

            if (columns == null)
            {
                return NotFound();
            }

            // 0 clears the width to null; any other value, e.g. 3, is stored as given.
            columns.Flex = model.Flex == 0 ? null : model.Flex;

            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/element/flex")]
        public async Task<IActionResult> ChangeElementFlex([FromBody] ChangeFlexModel model)
        {
            var element = await CompanyElements().FirstOrDefaultAsync(c => c.Id == model.Id);

            if (element == null)
            {
                return NotFound();
            }

            // Same rule as for columns: 0 stores null.
            element.Flex = model.Flex == 0 ? null : model.Flex;
            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpGet("configuration/payroll/generate-default")]
        public async Task GenerateDefaultConfiguration()
        {
            // Runs the wizard, then saves the pending changes on this controller's context. The
            // action returns no body.
            await _wizardManager.GenerateDefaultPayrollData(GuidCompanyId);
            await _context.SaveChangesAsync();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPost("configuration/column")]
        public async Task<IActionResult> PostColumn([FromBody] PostColumnModel model)
        {
            // Checking the section's company first stops a column being added to another company's
            // section.
            if (!await _context.SalaryConfigurationSections.AnyAsync(c => c.Id == model.SectionId && c.CompanyId == GuidCompanyId))
            {
                return NotFound();
            }

            var column = new SalaryConfigurationColumn()
            {
                SalaryConfigurationSectionId = model.SectionId
            };

            // Concat adds one 0, so Max works on an empty list: no columns gives order 1, and
            // orders 1, 2 and 5 give 6.
            var order = (await _context.SalaryConfigurationColumns.Where(c => c.SalaryConfigurationSectionId == model.SectionId).Select(c => c.Order).ToListAsync()).Concat(new short[1]).Max();

            column.Order = (short)(order + 1);
            await _context.AddAsync(column);
            await _context.SaveChangesAsync();

            // column.Id is read after SaveChangesAsync, once the database has assigned it.
            return Ok(column.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpDelete("configuration/column/{id}")]
        public async Task<IActionResult> RemoveColumn(int id)
        {
            var column = await CompanyColumns().FirstOrDefaultAsync(c => c.Id == id);

            if (column == null)
            {
                return NotFound();
            }

            _context.Remove(column);
            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPost("configuration/row")]
        public async Task<IActionResult> PostRow([FromBody] PostRowModel model)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

            // Going through CompanyColumns means only the caller's columns can receive rows.
            if (!await CompanyColumns().AnyAsync(c => c.Id == model.ColumnId))
            {
                return NotFound();
            }

            var row = new SalaryConfigurationRow
            {
                SalaryConfigurationColumnId = model.ColumnId,
                Discriminator = model.Discriminator,
                Title = model.Title
            };

            // Same max-plus-one rule, counted only among rows of the target column.
            var order = (await _context.SalaryConfigurationRows
                .Where(c => c.SalaryConfigurationColumnId == model.ColumnId)
                .Select(c => c.Order).ToListAsync()).Concat(new short[1]).Max();

            row.Order = (short)(order + 1);
            await _context.AddAsync(row);
            await _context.SaveChangesAsync();

            return Ok(row.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpDelete("configuration/row/{id}")]
        public async Task<IActionResult> RemoveRow(int id)
        {
            var row = await CompanyRows().FirstOrDefaultAsync(c => c.Id == id);

            if (row == null)
            {
                return NotFound();
            }

            _context.Remove(row);
            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Needs only CanAdministrationSalary, not the edit policy. Sections are sorted by Order,
        /// with Id breaking ties; the nested columns, rows and elements are not sorted by the
        /// query.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationSalary)]
        [HttpGet("configuration/section/{type}")]
        public async Task<IActionResult> GetSections(SalaryConfigurationType type)
        {
            var sections = await _context.SalaryConfigurationSections.Where(c =>
                        c.CompanyId == GuidCompanyId &&
                        c.Type == type)
                .OrderBy(c => c.Order)
                .ThenBy(c => c.Id)
                .Select(c => new HistoryDataController.Grid.Section
                {
                    Order = c.Order,
                    SubTitle = c.SubTitle,
                    Title = c.Title,
                    Type = c.Type,
                    Id = c.Id,
                    CanDelete = c.CanDelete,
                    Columns = c.Columns.Select(k => new HistoryDataController.Grid.Column()
                    {
                        Order = k.Order,
                        Title = k.Title,
                        Id = k.Id,
                        CanDelete = k.CanDelete,
                        ColumnWidth = k.Flex,
                        Rows = k.Rows.Select(r => new HistoryDataController.Grid.Row()
                        {
                            Order = r.Order,
                            Title = r.Title,
                            Id = r.Id,
                            Discriminator = r.Discriminator,
                            Elements = r.Elements.Select(e => new HistoryDataController.Grid.Element()
                            {
                                ColumnWidth = e.Flex,
                                Order = e.Order,
                                Id = e.Id,
                                Title = e.HrComponent != null ? e.HrComponent.Name : string.Empty,
                                ElementId = e.HrComponentId,
                                FullPath = e.HrComponent != null ? e.HrComponent.FullPath : string.Empty,
                                ParentId = e.ParentId,
                                HideZeroValues = e.HideZeroValues,
                                CalculateType = e.CalculateType != null ? e.CalculateType.ToString() : string.Empty,
                                Type = e.Type.ToString()
                            }).ToList()
                        }).ToList()
                    }).ToList()
                })
                .ToListAsync();

            return Ok(sections);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/element/toggle/visibility")]
        public async Task<IActionResult> ToggleElementVisibility([FromBody] UpdateElementModel model)
        {
            var element = await CompanyElements()
                .FirstOrDefaultAsync(el => el.Id == model.Id);

            if (element == null)
            {
                return NotFound();
            }

            // Flips the stored flag and ignores model.HideZeroValues, so two calls restore the
            // original state.
            element.HideZeroValues = !element.HideZeroValues;
            await _context.SaveChangesAsync();

            return Ok(element.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/title")]
        public async Task<IActionResult> UpdateTitle([FromBody] UpdateRow model)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

            var row = await CompanyRows()
                .FirstOrDefaultAsync(el => el.Id == model.RowId);

            if (row == null)
            {
                return NotFound();
            }

            row.Title = model.Title;
            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/element")]
        public async Task<IActionResult> UpdateElement([FromBody] UpdateElementModel model)
        {
            var element = await CompanyElements()
                .FirstOrDefaultAsync(el => el.Id == model.Id);

            if (element == null)
            {
                return NotFound();
            }

            // Every field is overwritten, including nulls from the request; RowId is not applied,
            // so the element stays in its row.
            element.Type = model.Type;
            element.ParentId = model.ParentId;
            element.HideZeroValues = model.HideZeroValues;
            element.HrComponentId = model.ElementId;
            element.CalculateType = model.CalculateType;
            await _context.SaveChangesAsync();

            return Ok(element.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPost("configuration/element")]
        public async Task<IActionResult> PostElement([FromBody] PostElementModel model)
        {
            // An element can only be added to a row that lies inside the caller's company.
            if (!await CompanyRows().AnyAsync(r => r.Id == model.RowId))
            {
                return NotFound();
            }

            var element = new SalaryConfigurationRowElement
            {
                ParentId = model.ParentId,
                HrComponentId = model.ElementId,
                HideZeroValues = model.HideZeroValues,
                SalaryConfigurationRowId = model.RowId,
                Type = model.Type,
                CalculateType = model.CalculateType
            };

            // Orders are counted per row, so each row numbers its elements from 1.
            var order = (await _context.SalaryConfigurationColumnElements
                .Where(c => c.SalaryConfigurationRowId == model.RowId)
                .Select(c => c.Order).ToListAsync()).Concat(new short[1]).Max();

            element.Order = (short)(order + 1);
            await _context.AddAsync(element);
            await _context.SaveChangesAsync();

            return Ok(element.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpDelete("configuration/element/{id}")]
        public async Task<IActionResult> RemoveElement(int id)
        {
            var element = await CompanyElements()
                .FirstOrDefaultAsync(c => c.Id == id);

            if (element == null)
            {
                return NotFound();
            }

            _context.Remove(element);
            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPost("configuration/section")]
        public async Task<IActionResult> PostSection([FromBody] PostSectionModel model)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState.GetMessage());
            }

            var section = new SalaryConfigurationSection
            {
                CompanyId = GuidCompanyId,
                Title = model.Title,
                SubTitle = model.Subtitle,
                Type = model.Type
            };

            // Orders are counted per company and type, so each configuration type keeps its own
            // sequence.
            var order = (await _context.SalaryConfigurationSections
                .Where(c => c.CompanyId == GuidCompanyId)
                .Where(c => c.Type == model.Type)
                .Select(c => c.Order).ToListAsync()).Concat(new short[1]).Max();

            section.Order = (short)(order + 1);
            await _context.AddAsync(section);
            await _context.SaveChangesAsync();

            return Ok(section.Id);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/section/order")]
        public async Task<IActionResult> UpdateSectionOrder([FromBody] List<int> ids)
        {
            // Loads every section of the company, not just the ids sent, so OrderList sees the
            // full set; the column and row versions below load only the listed ids.
            var section = await _context.SalaryConfigurationSections
            .Where(c => c.CompanyId == GuidCompanyId).ToListAsync();

            section.OrderList(ids);
            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/column/order")]
        public async Task<IActionResult> UpdateColumnOrder([FromBody] List<int> ids)
        {
            // Filtering by the sent ids and by CompanyColumns keeps other companies' columns out
            // of the reorder.
            var section = await CompanyColumns().Where(c => ids.Contains(c.Id))
            .ToListAsync();

            section.OrderList(ids);
            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationSalaryEdit)]
        [HttpPut("configuration/row/order")]
        public async Task<IActionResult> UpdateRowOrder([FromBody] List<int> ids)
        {
            // Same filtering as for columns, applied to rows through CompanyRows.
            var section = await CompanyRows().Where(c => ids.Contains(c.Id))
            .ToListAsync();

            section.OrderList(ids);
            await _context.SaveChangesAsync();

            return Ok();
        }
    }
}
