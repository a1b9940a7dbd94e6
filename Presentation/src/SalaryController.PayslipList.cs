/*
 * Returns the payroll entries one user has for a salary configuration type in a selected month or
 * year. After a module access check, a type-specific permission decides whether the caller sees
 * their own data or another user's, and viewing another user is logged first. The company's
 * configuration sections decide whether a year or a month of periods is loaded. The user's cached
 * payroll values in those periods are then turned into one entry per payroll and period.
 */
using Application.DevExtreme;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Domain.SalaryConfigurations;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers;

public partial class SalaryController : CoreController
{
    [DevExtremeQueryLoad]
    [HttpGet("[action]")]
    public async Task<IActionResult> GetPayslipList(PayslipFilter filter)
    {
        await _guard.EnsureHasAccess(Module.Payroll, UserId, GuidCompanyId);

        // This starts as the caller. It only changes when the caller asks for another user and
        // holds both the list permission and permission to that user. Without them the caller's
        // own data is returned instead of an error.
        var userId = UserId;
        if (filter.Type == SalaryConfigurationType.Payroll)
        {
            if (!CanSalaryPayslip())
                return Forbid();

            if (CanSalaryPayslipUserList() && filter.UserId != userId && HasPermissionToUser(GuidCompanyId, userId, filter.UserId))
            {
                // The view of another user's data is logged and saved before any payroll is read.
                // Each such request leaves one log row even if later steps fail.
                await _context.PayrollLogs.AddAsync(new PayrollLog { ViewerId = UserId, UserId = filter.UserId, CreatedDate = DateTime.Now });
                await _context.SaveChangesAsync();

                // Ustaw userId na filter.UserId tylko jeśli mamy uprawnienia do listy użytkowników
                userId = filter.UserId;
            }
        }
        else if (filter.Type == SalaryConfigurationType.PayrollCard)
        {
            if (!CanSalaryPayrollCard())
                return Forbid();

            if (CanSalaryPayrollCardUserList() && HasPermissionToUser(GuidCompanyId, userId, filter.UserId) && filter.UserId != userId)
            {
                await _context.PayrollLogs.AddAsync(new PayrollLog { ViewerId = UserId, UserId = filter.UserId, CreatedDate = DateTime.Now });
                await _context.SaveChangesAsync();

                // Ustaw userId na filter.UserId tylko jeśli mamy uprawnienia do listy użytkowników
                userId = filter.UserId;
            }
        }

        // The date is normalised to the first day of the month, so the same value bounds the month
        // range and supplies the year below.
        var dateTime = filter.Date.ToDateTime().GetFirstDayOfMonth();

        var sections = await _context.SalaryConfigurationSections
            .Where(c => c.Type == filter.Type)
            .Where(c => c.CompanyId == GuidCompanyId)
            .Select(section => new
            {
                Columns = section.Columns.Select(column => new
                {
                    Rows = column.Rows.Select(row => new
                    {
                        row.Discriminator
                    }).ToList()
                }).ToList()
            }).ToListAsync();

        List<PayrollValuePeriodDictionary> periods;
        // If any row in the company's sections of this type is a "YearTable", every period of the
        // selected year is loaded in date order; otherwise only periods from the first of the
        // month up to, but not including, the first of the next month, with no ordering.
        if (sections.Any(sec => sec.Columns.Any(col => col.Rows.Any(row => row.Discriminator == "YearTable"))))
            periods = await _context.PayrollValuePeriodDictionaries.Where(c => c.Period.Year == dateTime.Year).OrderBy(c => c.Period).AsNoTracking().ToListAsync();
        else
            periods = await _context.PayrollValuePeriodDictionaries.Where(c => c.Period >= dateTime && c.Period < dateTime.AddMonths(1)).AsNoTracking().ToListAsync();

        var periodIds = periods.Select(c => c.Id).ToList();

        var isOrderBase = filter.Order == PayslipOrder.Base;
        var isOrderTax = filter.Order == PayslipOrder.Tax;
        var isOrderZus = filter.Order == PayslipOrder.Zus;
        // Values are kept only when their base period is among the loaded periods. Their tax and
        // social insurance periods may lie outside them.
        var values = _payrollCache.GetCache().Where(c => c.UserId == userId).Where(c => periodIds.Contains(c.BasePeriodDateId));

        var data = values.Select(c => new
        {
            Payroll = c.PeriodNameDictionaryId,
            BasePeriod = c.BasePeriodDateId,
            TaxPeriod = c.TaxPeriodDateId,
            ZusPeriod = c.ZusPeriodDateId
        }).ToList();

        // Base, tax and social insurance period ids are pooled, so a loaded period counts as used
        // if it plays any of the three roles for a value.
        var basePeriods = data.Select(c => c.BasePeriod).Distinct().ToList();
        basePeriods.AddRange(data.Select(c => c.TaxPeriod).Distinct().ToList());
        basePeriods.AddRange(data.Select(c => c.ZusPeriod).Distinct().ToList());

        var payrollIds = data.Select(c => c.Payroll).Distinct().ToList();

        var payrolls = await _context.PayrollValueDictionaries.Where(c => payrollIds.Contains(c.Id)).Select(c => new { c.Id, c.Value }).ToListAsync();

        var list = new List<OrderedPeriod>();
        foreach (var period in periods)
        {
            if (basePeriods.Contains(period.Id))
            {
                var datePayroll = period.Period.ToString("yyyyMMdd");

                // A payroll whose base, tax and social insurance periods differ is listed once
                // under each of those periods that was loaded. Each entry gets its own yyyyMMdd
                // date after the semicolon in its id.
                foreach (var payroll in data.Where(c => c.TaxPeriod == period.Id || c.ZusPeriod == period.Id || c.BasePeriod == period.Id).Select(c => c.Payroll).Distinct().ToList())
                {
                    // This expects every payroll id taken from the cache to have a dictionary row,
                    // because First throws when nothing matches.
                    var record = payrolls.First(c => c.Id == payroll);
                    list.Add(new OrderedPeriod
                    {
                        Id = $"{record.Id};{datePayroll}",
                        Month = period.Period.Month,
                        Value = record.Value
                    });
                }
            }
        }
        // Entries follow the order of the loaded periods, which is by date only when a whole year
        // was loaded.
        return Ok(list);
    }
}
