/*
 * Builds the payslip or payroll-card view for one employee and one month. It first settles whose
 * data to show: the caller's own, or another user's when permissions allow, in which case the view
 * is logged. It then loads the company's layout tree of sections, columns, rows and elements for
 * the chosen configuration type. Values come from the in-memory payroll cache, split between the
 * selected month and the whole year for "YearTable" rows. Each element goes through MapPayroll,
 * and year-table rows also get a twelve-month data source with a total.
 */
using System.Globalization;
using AutoMapper;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Domain.SalaryConfigurations;
using Domain.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.SignalR;
using MediatR;
using Application.Core.Authorization;
using Application.Core.Repositories;
using Application.Core.Repositories.Payroll;

namespace Presentation.Controllers;

[Authorize(Policy = AuthRoles.CanSalary)]
public partial class SalaryController : CoreController
{
    [Authorize(Policy = UserPermissions.PayslipView)]
    [HttpPost("Payslip")]
    public async Task<IActionResult> Payslip(PayslipFilter filter)
    {
        // The module access check runs before any permission branching or database write below.
        await _guard.EnsureHasAccess(Module.Payroll, UserId, GuidCompanyId);

        // userId starts as the caller and is swapped for filter.UserId only when a branch below
        // grants access. If the caller asks for another user and HasPermissionToUser returns
        // false, the request still succeeds, but it returns the caller's own data.
        var userId = UserId;
        if (filter.Type == SalaryConfigurationType.Payroll)
        {
            if (!CanSalaryPayslip())
            {
                return Forbid();
            }
            if (CanSalaryPayslipUserList())
            {
                if (filter.UserId != userId)
                {
                    if (HasPermissionToUser(GuidCompanyId, userId, filter.UserId))
                    {
                        // Each view of another user's payroll is logged with viewer, target and
                        // local time. It is saved right away, before userId is switched.
                        await _context.PayrollLogs.AddAsync(new PayrollLog()
                        {
                            ViewerId = UserId,
                            UserId = filter.UserId,
                            CreatedDate = DateTime.Now
                        });
                        await _context.SaveChangesAsync();
                        userId = filter.UserId;
                    }
                }
            }
        }

        // filter.Type holds one value, so at most one of the two permission blocks applies. Any
        // other type skips both blocks and shows the caller's own data.
        if (filter.Type == SalaryConfigurationType.PayrollCard)
        {
            if (!CanSalaryPayrollCard())
            {
                return Forbid();
            }
            if (CanSalaryPayrollCardUserList())
            {
                if (filter.UserId != userId)
                {
                    if (HasPermissionToUser(GuidCompanyId, userId, filter.UserId))
                    {
                        await _context.PayrollLogs.AddAsync(new PayrollLog()
                        {
                            ViewerId = UserId,
                            UserId = filter.UserId,
                            CreatedDate = DateTime.Now
                        });
                        await _context.SaveChangesAsync();
                        userId = filter.UserId;
                    }
                }
            }
        }

        var user = _cache.FindUser(userId);
        // Only the layout is loaded here: sections, then columns, rows and elements, each level
        // sorted by Order. An element without an HR component gets null names, false for Procent
        // and Currency, and ComponentValueType.Ulamek.
        var sections = await _context.SalaryConfigurationSections
            .Where(c => c.Type == filter.Type)
            .Where(c => c.CompanyId == GuidCompanyId)
            .Select(section => new
            {
                section.Id,
                section.Title,
                section.SubTitle,
                section.Order,
                Columns = section.Columns.Select(column => new
                {
                    column.Id,
                    column.Order,
                    column.Flex,
                    Rows = column.Rows.Select(row => new
                    {
                        row.Id,
                        row.Order,
                        row.Title,
                        row.Discriminator,
                        Elements = row.Elements.Select(el => new
                        {
                            el.Id,
                            el.Type,
                            el.HideZeroValues,
                            el.HrComponentId,
                            el.Flex,
                            el.ParentId,
                            el.Order,
                            el.CalculateType,
                            Name = el.HrComponentId == null ? null : el.HrComponent.Name,
                            PrintName = el.HrComponentId == null ? null : el.HrComponent.PrintDescription,
                            Procent = el.HrComponentId != null && el.HrComponent.Procent,
                            Currency = el.HrComponentId != null && el.HrComponent.Currency,
                            DecimalPipe = el.HrComponentId == null ? null : el.HrComponent.DecimalPipe,
                            ValueType = el.HrComponentId == null ? ComponentValueType.Ulamek : el.HrComponent.ValueType
                        }).OrderBy(r => r.Order).ToList()
                    }).OrderBy(r => r.Order).ToList()
                }).OrderBy(r => r.Order).ToList()
            })
            .OrderBy(r => r.Order)
            .ToListAsync();

        var companyId = GuidCompanyId;
        var items = new List<UserHrElementValue>();
        var dataSources = new List<UserHrElementValueDataSource>();
        var userPrintName = user.DisplayName;

        // The date is reduced to day 1 of its month at midnight. For example, a filter date in
        // mid-March with a time part becomes March 1 at 00:00, which the period queries compare
        // against.
        var dateTime = filter.Date.ToDateTime().GetFirstDayOfMonth();
        dateTime = new DateTime(dateTime.Year, dateTime.Month, 1);

        // The address reads "Street HouseNumber/Apartment, PostalCode City". The "/Apartment" part
        // is added only when ApartmentNumber is not blank. If no company matches the id, company
        // is null.
        var company = await _context.Companies.Where(x => x.Id == companyId).Select(x => new
        {
            Name = x.Name,
            Nip = x.Nip,
            Address = $"{x.Street} {x.HouseNumber}{(string.IsNullOrWhiteSpace(x.ApartmentNumber) ? "" : string.Format("/{0}", x.ApartmentNumber))}, {x.PostalCode} {x.City}",
        }).FirstOrDefaultAsync();

        // This list stays empty unless some YearTable row references a component.
        List<int> dataSourcePeriodIds = new List<int>();
        // The range stops before the first day of the next month, so for March it does not pick
        // up an April 1 period.
        var periodIds = await _context.PayrollValuePeriodDictionaries.Where(c => c.Period >= dateTime && c.Period < dateTime.AddMonths(1)).Select(c => c.Id).ToListAsync();

        // Without the order permission, base order is forced and the other two flags stay false.
        // With the permission, only the flag matching filter.Order is set.
        var canSalaryPayslipOrder = CanSalaryPayslipOrder();
        var isOrderBase = canSalaryPayslipOrder && filter.Order == PayslipOrder.Base;
        var isOrderTax = canSalaryPayslipOrder && filter.Order == PayslipOrder.Tax;
        var isOrderZus = canSalaryPayslipOrder && filter.Order == PayslipOrder.Zus;
        if (!canSalaryPayslipOrder)
        {
            isOrderBase = true;
        }
        // Period sorting needs both its own permission and at least one entry in filter.Periods.
        var isPeriodOrder = CanSalaryPayslipPeriodSort() && filter.Periods.Count > 0;

        var elementIds = new List<int>();
        var dataSourceElementIds = new List<int>();

        // Component ids are split by row kind. YearTable rows need values for the whole year,
        // while every other row needs only the selected month. Elements with no component add no
        // id.
        foreach (var section in sections)
        foreach (var column in section.Columns)
        foreach (var row in column.Rows)
        foreach (var elementDb in row.Elements)
        {
            if (elementDb.HrComponentId != null)
            {
                if (row.Discriminator == "YearTable")
                {
                    dataSourceElementIds.Add(elementDb.HrComponentId.Value);
                }
                else
                {
                    elementIds.Add(elementDb.HrComponentId.Value);
                }
            }
        }

        // All periods of the selected year are loaded only when a YearTable component exists,
        // which avoids the query otherwise.
        if (dataSourceElementIds.Count > 0)
        {
            dataSourcePeriodIds = await _context.PayrollValuePeriodDictionaries.Where(c => c.Period.Year == dateTime.Year).Select(c => c.Id).ToListAsync();
        }
        // This holds the id and date of every period loaded above. It is used both to resolve
        // filter.Periods and to look up each month in the year loop.
        var cachableData = await _context.PayrollValuePeriodDictionaries
            .Where(c => dataSourcePeriodIds.Contains(c.Id) || periodIds.Contains(c.Id))
            .Select(c => new
            {
                Id = c.Id,
                Period = c.Period
            })
            .ToListAsync();

        List<KeyValuePair<int, int>> periodsToFilter = new List<KeyValuePair<int, int>>();

        // Each entry is expected as "order;yyyyMMdd". A missing ';' throws
        // IndexOutOfRangeException, and a non-numeric order throws FormatException. A date that
        // matches no loaded period makes First throw InvalidOperationException, which fails the
        // whole request.
        foreach (var period in filter.Periods)
        {
            var parts = period.Split(";");
            var order = int.Parse(parts[0]);
            var parsedDate = DateTime.ParseExact(parts[1], "yyyyMMdd", CultureInfo.InvariantCulture);
            var found = cachableData.First(c => c.Period == parsedDate);
            periodsToFilter.Add(new KeyValuePair<int, int>(order, found.Id));
        }

        // Values come from the in-memory payroll cache, not the database, filtered to this user,
        // the month's periods (by base period date; PeriodId is the ERP's period) and the
        // non-table components.
        var payslipValues = _payrollCache.GetCache()
            .Where(c => c.UserId == user.Id && periodIds.Contains(c.BasePeriodDateId))
            .Where(c => elementIds.Contains(c.ComponentModelId))
            .ToList();

        // Year-table values are read for the whole year and later grouped per month by
        // BasePeriodDateId.
        var dataSourceValues = _payrollCache.GetCache()
            .Where(c => c.UserId == user.Id && dataSourcePeriodIds.Contains(c.BasePeriodDateId))
            .Where(c => dataSourceElementIds.Contains(c.ComponentModelId))
            .ToList();

        // The second pass walks the same sorted layout, so items and dataSources come out in
        // layout order.
        foreach (var section in sections)
        foreach (var column in section.Columns)
        foreach (var row in column.Rows)
        foreach (var element in row.Elements)
        {
            // The element is mapped against the selected month's values. A null result drops the
            // element entirely, even from the year table.
            var elementValue = MapPayroll(element.Type, element.HrComponentId, element.ParentId, element.CalculateType, user, companyId, dateTime, payslipValues, out _);

            if (elementValue != null)
            {
                if (row.Discriminator == "YearTable")
                {
                    // The loop visits twelve month starts, from January 1 up to December 1. Months
                    // with no period in cachableData keep their default cell and add nothing to
                    // the total.
                    var startDate = new DateTime(dateTime.Year, 1, 1);
                    var endDate = startDate.AddYears(1);
                    // The display name prefers a non-blank PrintName over Name. Id is a new Guid
                    // on every request, so it is not stable between calls.
                    var dataSource = new UserHrElementValueDataSource
                    {
                        Name = string.IsNullOrWhiteSpace(element.PrintName) ? element.Name : element.PrintName,
                        RowId = row.Id,
                        Id = Guid.NewGuid(),
                        Total = 0,
                        HideZeroValues = element.HideZeroValues,
                        ValueType = element.ValueType,
                        DecimalPipe = element.DecimalPipe,
                        Procent = element.Procent,
                        Currency = element.Currency
                    };
                    var totalValues = new List<double>();

                    while (startDate < endDate)
                    {
                        // Periods are matched on exact date equality, so only periods stored at
                        // midnight on day 1 of a month are found.
                        var period = cachableData.FirstOrDefault(c => c.Period == startDate);
                        if (period != null)
                        {
                            var monthValues = dataSourceValues.Where(c => c.BasePeriodDateId == period.Id).ToList();
                            // Each month is mapped with only that month's values. The out value
                            // assignValue, when present, feeds the total.
                            var value = MapPayroll(element.Type, element.HrComponentId, element.ParentId, element.CalculateType, user, companyId, startDate, monthValues, out var assignValue)?.Value;
                            // Date-type elements show the user's display name in every month cell
                            // in place of the mapped value.
                            if (element.Type == SalaryConfigurationRowElementType.Date)
                            {
                                value = userPrintName;
                            }

                            switch (startDate.Month)
                            {
                                case 1:
                                    dataSource.January = value;
                                    break;
                                case 2:
                                    dataSource.February = value;
                                    break;
                                case 3:
                                    dataSource.March = value;
                                    break;
                                case 4:
                                    dataSource.April = value;
                                    break;
                                case 5:
                                    dataSource.May = value;
                                    break;
                                case 6:
                                    dataSource.June = value;
                                    break;
                                case 7:
                                    dataSource.July = value;
                                    break;
                                case 8:
                                    dataSource.August = value;
                                    break;
                                case 9:
                                    dataSource.September = value;
                                    break;
                                case 10:
                                    dataSource.October = value;
                                    break;
                                case 11:
                                    dataSource.November = value;
                                    break;
                                case 12:
                                    dataSource.December = value;
                                    break;
                            }

                            if (assignValue.HasValue)
                            {
                                totalValues.Add(assignValue.Value);
                            }
                        }

                        startDate = startDate.AddMonths(1);
                    }

                    // DefaultIfEmpty(0) keeps Average, Max and Min from throwing when no month
                    // gave a value; they then yield 0. For example, values of 100 and 200 give a
                    // Total of 300 for None, 150 for Average, 200 for Max and 100 for Min. A
                    // CalculateType not listed leaves Total at its initial 0.
                    switch (element.CalculateType)
                    {
                        case CalculateType.None:
                            dataSource.Total = totalValues.DefaultIfEmpty(0).Sum();
                            break;
                        case CalculateType.Never:
                            dataSource.Total = null;
                            break;
                        case CalculateType.Average:
                            dataSource.Total = totalValues.DefaultIfEmpty(0).Average();
                            break;
                        case CalculateType.Max:
                            dataSource.Total = totalValues.DefaultIfEmpty(0).Max();
                            break;
                        case CalculateType.Min:
                            dataSource.Total = totalValues.DefaultIfEmpty(0).Min();
                            break;
                    }
                    dataSources.Add(dataSource);
                }
                // A YearTable element that maps successfully appears in both items and
                // dataSources.
                items.Add(elementValue);
            }
        }

        // The response carries the layout tree as columns, the mapped items, the year tables, the
        // employee's display name and the company header.
        var data = new
        {
            columns = sections,
            items,
            dataSources,
            user = userPrintName,
            company
        };

        return Ok(data);
    }
}
