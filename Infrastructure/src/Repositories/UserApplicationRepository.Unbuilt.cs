// Left out of the build (see the README): the ERP company id helper (CompanyErpSyncHelper) and SettlementHrItemResource are in no part; the built versions are in UserApplicationRepository.cs.
using System.Data;
using System.Linq.Expressions;
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MediatR;
using AutoMapper;
using Microsoft.Extensions.Options;
using DomainApplication = Domain.Application;
using DomainUserApplication = Domain.UserApplication;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// Wysyła do SYMFONII pozycję
    /// </summary>
    public async Task HrItemExport(Guid companyId)
    {
        // The ERP company id is looked up once and used for every item sent below.
        var erpCompanyId = CompanyErpSyncHelper.GetERPCompanyId(_context, companyId);
        
        // Only the company's accepted items with no acceptance user or role left and in status
        // OczekiwanieNaWysylke are picked, each with its request loaded.
        var existingHrItems = await _context.UserApplicationHrItems.Where(c =>
                c.CompanyId == companyId
                && c.AcceptanceUserId == null
                && c.AcceptanceRoleId == null
                && c.EventErpStatus == ErpStatus.OczekiwanieNaWysylke
                && (c.Status == UserApplicationHrItemStatus.Accepted || c.Status == UserApplicationHrItemStatus.Accepted))
            .Include(c => c.UserApplication)
            .ToListAsync();

        // Items go to the ERP one at a time and are marked Wyslany only in the tracked entity. If
        // a send throws, the method leaves before the save below, so no status change reaches the
        // database, including those of items already sent.
        foreach (var item in existingHrItems)
        {
            await _erp.HrItemImport(erpCompanyId, new SettlementHrItemResource(item));
            item.EventErpStatus = ErpStatus.Wyslany;
        }
        
        // A single save stores the Wyslany status of every item sent in the loop.
        await _context.SaveChangesAsync(default);
    }

    /// <summary>
    /// Usuwa pozycję z SYMFONII
    /// </summary>
    public async Task HrItemRemoveFromErp(Guid companyId)
    {
        var erpCompanyId = CompanyErpSyncHelper.GetERPCompanyId(_context, companyId);
        
        // Every item of the company in status Wyslany is taken, whatever its acceptance state.
        var existingHrItems = await _context.UserApplicationHrItems.Where(c =>
                c.CompanyId == companyId
                && c.EventErpStatus == ErpStatus.Wyslany)
            .Include(c => c.UserApplication)
            .ToListAsync();

        foreach (var item in existingHrItems)
        {
            // Items are removed in the ERP by their own id. Setting OczekiwanieNaWysylke makes an
            // item eligible for HrItemExport again, as long as it still has no acceptance user or
            // role and is accepted.
            await _erp.HrItemRemove(erpCompanyId, item.Id);
            item.EventErpStatus = ErpStatus.OczekiwanieNaWysylke;
        }
        
        // One save at the end, so a failed removal leaves every stored status as it was.
        await _context.SaveChangesAsync(default);
    }
}
