/*
 * Keeps an in-memory list of delegation cache models built from the database. LoadDelegations
 * rebuilds the whole list, while LoadDelegationById re-reads only the given ids and swaps their
 * entries in. Both read through Query, which loads each delegation with its user application
 * (application and owner), its trips with their other costs, and its histories, and both map the
 * rows through ToCacheModel. The database read happens outside the lock, and only the assignment
 * of the new list is locked, so a load replaces the list rather than changing it.
 * DelegationNotifyListeners only pushes a change signal to a company's hub connections.
 */
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Delegation;
using Application.Signalr;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Cache;

/// <summary>
/// The business-trip settlements of every company, kept in memory with their trips and acceptance
/// history; reloads replace the cached entries of the delegations they read.
/// </summary>
internal sealed class DelegationCacheService : IDelegationCacheService
{
    private readonly IHubConnectionService _hub;
    /// <summary>
    /// Makes each id reload's read of Delegations and its assignment of the merged list one step.
    /// Two concurrent reloads therefore each merge into the other's result instead of one dropping
    /// the other's entries.
    /// </summary>
    private readonly object _lock = new();

    public DelegationCacheService(IHubConnectionService hub)
    {
        _hub = hub;
    }

    public List<DelegationCacheModel> Delegations { get; set; } = [];

    public async Task LoadDelegations(IAppDbContext context)
    {
        // The query runs before the lock is taken, because C# does not allow await inside a lock
        // statement. The full result replaces the cache, so delegations deleted from the database
        // disappear from it.
        var delegations = await Query(context).ToListAsync();
        lock (_lock)
            Delegations = delegations.Select(ToCacheModel).ToList();
    }

    /// <summary>
    /// A single id is wrapped in a one-element list and goes through the same merge.
    /// </summary>
    public Task LoadDelegationById(IAppDbContext context, int delegationId)
        => LoadDelegationById(context, [delegationId]);

    public async Task LoadDelegationById(IAppDbContext context, List<int> delegationIds)
    {
        // Only the requested ids are read. Example: the cache holds 1, 2 and 3, the ids are [2,
        // 4], and only 4 exists in the database; the merge keeps 1 and 3 and appends the new 4 at
        // the end.
        var delegations = await Query(context).Where(d => delegationIds.Contains(d.Id)).ToListAsync();
        lock (_lock)
        {
            // A delegation no longer in the database leaves the cache.
            Delegations = Delegations.Where(d => !delegationIds.Contains(d.Id))
                .Concat(delegations.Select(ToCacheModel))
                .ToList();
        }
    }

    /// <summary>
    /// Tells the company's connected clients that its delegations changed.
    /// </summary>
    public async Task DelegationNotifyListeners(Guid companyId)
    {
        // Connections are looked up with the company id as a string key. When there are none,
        // nothing is sent; otherwise the delegation_notify message goes out with no arguments.
        var connectionIds = _hub.GetConnections(companyId.ToString()).Select(c => c.ConnectionId).ToList();
        if (connectionIds.Count > 0)
            await _hub.Clients.Clients(connectionIds).SendAsync("delegation_notify");
    }

    /// <summary>
    /// The query is untracked because the entities are only copied into cache models, and it is
    /// split into one query per included collection instead of one joined query. UserApplication is
    /// included twice so that both its Application and its Owner are loaded.
    /// </summary>
    private static IQueryable<Delegation> Query(IAppDbContext context)
        => context.Delegations
            .AsNoTracking()
            .AsSplitQuery()
            .Include(d => d.UserApplication).ThenInclude(a => a.Application)
            .Include(d => d.UserApplication).ThenInclude(a => a.Owner)
            .Include(d => d.DelegationTrips).ThenInclude(t => t.Others)
            .Include(d => d.Histories);

    /// <summary>
    /// A delegation without a user application gets default start and end dates, application id 0,
    /// and a null name and owner. The note date becomes a Unix timestamp through ToUnixTimestamp.
    /// Each history status is cast through int into ApplicationStatus, so the two enums are matched
    /// by numeric value.
    /// </summary>
    private static DelegationCacheModel ToCacheModel(Delegation d) => new()
    {
        Id = d.Id,
        DelegationExchangeRateCalculateMethod = d.DelegationExchangeRateCalculateMethod,
        DelegationDietCurrencySource = d.DelegationDietCurrencySource,
        OtherCostCurrencySource = d.OtherCostCurrencySource,
        HideAccounting = d.HideAccounting,
        AcceptancePersonId = d.AcceptancePersonId,
        AcceptanceRoleId = d.AcceptanceRoleId,
        Note = d.Note,
        NoteUserId = d.NoteUserId,
        NoteCreatedDate = d.NoteCreatedDate?.ToUnixTimestamp(),
        CompanyId = d.CompanyId,
        DelegationYear = d.DelegationYear,
        DelegationNumber = d.DelegationNumber,
        DelegationMonth = d.DelegationMonth,
        DelegationFormatNumber = d.DelegationFormatNumber,
        Status = d.Status,
        CreatedDate = d.Created,
        StartDate = d.UserApplication?.StartDate ?? default,
        EndDate = d.UserApplication?.EndDate ?? default,
        BankAccount = d.BankAccount,
        TotalCost = d.TotalCost,
        DietAmount = d.DietAmount,
        KmCarSmallerAmount = d.KmCarSmallerAmount,
        KmCarBiggerAmount = d.KmCarBiggerAmount,
        KmMotorcycleAmount = d.KmMotorcycleAmount,
        KmMopedAmount = d.KmMopedAmount,
        UserApplicationId = d.UserApplication?.Id ?? 0,
        UserApplicationName = d.UserApplication?.Application?.Name,
        UserApplicationOwner = d.UserApplication?.Owner?.DisplayName,
        UserApplicationOwnerId = d.UserApplication?.OwnerId,
        Trips = d.DelegationTrips.Select(t => new DelegationTripCache
        {
            Id = t.Id,
            Name = t.Name,
            DateStart = t.DateStart,
            DateEnd = t.DateEnd,
            TimeStart = t.TimeStart,
            TimeEnd = t.TimeEnd,
            AbroadDateStart = t.AbroadDateStart,
            AbroadDateEnd = t.AbroadDateEnd,
            BreakfastCount = t.BreakfastCount,
            DinnerCount = t.DinnerCount,
            SupperCount = t.SupperCount,
            KmCarBigger = t.KmCarBigger,
            KmCarSmaller = t.KmCarSmaller,
            KmMotorcycle = t.KmMotorcycle,
            KmMoped = t.KmMoped,
            TicketPrice = t.TicketPrice,
            TicketPriceCardPay = t.TicketPriceCardPay,
            TicketPriceCardPayValue = t.TicketPriceCardPayValue,
            AccommodationDays = t.AccommodationDays,
            AccommodationExpenses = t.AccommodationExpenses,
            AccommodationExpensesCardPay = t.AccommodationExpensesCardPay,
            AccommodationExpensesCardPayValue = t.AccommodationExpensesCardPayValue,
            AbroadAccommodationExpensesCardPay = t.AbroadAccommodationExpensesCardPay,
            LocalTransportLumpSumDays = t.LocalTransportLumpSumDays,
            LocalTransportExpenses = t.LocalTransportExpenses,
            LocalTransportExpensesCardPay = t.LocalTransportExpensesCardPay,
            LocalTransportExpensesCardPayValue = t.LocalTransportExpensesCardPayValue,
            AbroadLocalTransportExpensesCardPay = t.AbroadLocalTransportExpensesCardPay,
            Others = t.Others.Select(o => new DelegationTripOtherCache
            {
                Id = o.Id,
                Name = o.Name,
                Cost = o.Cost,
                CardPay = o.CardPay,
                CardPayValue = o.CardPayValue
            }).ToList()
        }).ToList(),
        AcceptanceHistory = d.Histories.Select(h => new AcceptanceHistoryCacheModel
        {
            DateTime = h.DateTime,
            UserId = h.UserId,
            RoleId = h.RoleId,
            Status = (ApplicationStatus)(int)h.Status,
            Note = h.Note
        }).ToList()
    };
}
