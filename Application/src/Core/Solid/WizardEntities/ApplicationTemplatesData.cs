/*
 * Builds two fixed catalogues of request templates for leave, absences, working time and
 * certificates, and offers lookups over them. Each catalogue method returns a fresh array that it
 * builds on every call. The filtering overloads take ERP ids and keep only the matching templates.
 * Find picks exactly one template by name from the standard catalogue. The only state outside the
 * builders is the readonly remote-work id, which the R2P builder reads while it fills in its last
 * entry. Each template carries its display data, form rules, conflict flags and approval chain of
 * structure steps, plus role steps on some standard templates.
 */
using Domain;
using Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// The class is static and has no instances. Nothing in it is cached, so every lookup rebuilds a
/// catalogue, and no call can see changes another caller made to its templates. The standard and
/// R2P catalogues are separate, so an id or name defined in only one of them is invisible to
/// lookups over the other.
/// </summary>
public static class ApplicationTemplatesData
{
    /// <summary>
    /// Filters the standard catalogue to the templates whose ErpId appears in erpIds. The result
    /// keeps catalogue order, not the order of erpIds. Repeated ids in erpIds do not repeat
    /// templates. Ids with no matching template are ignored. An empty erpIds gives an empty list. A
    /// null erpIds throws ArgumentNullException when ToList runs the filter.
    /// </summary>
    public static List<ApplicationTemplate> GetApplications(IEnumerable<int> erpIds)
    {
        // erpIds is scanned once for every template, so a lazily evaluated sequence is enumerated
        // many times. Pass a materialised collection, or a HashSet when the id list is large, to
        // avoid repeated work. Each call builds a fresh catalogue, so callers may change the
        // returned templates without affecting other callers.
        return GetApplications()
            .Where(c => erpIds.Contains(c.ErpId)).ToList();
    }
    /// <summary>
    /// Same filtering as GetApplications(erpIds), but over the R2P catalogue. The result follows
    /// catalogue order. Empty input gives an empty list, and null input throws when ToList runs the
    /// filter.
    /// </summary>
    public static List<ApplicationTemplate> GetR2PApplications(IEnumerable<int> erpIds)
    {
        // erpIds is enumerated once per template here too. With close to fifty R2P templates, a
        // deferred query passed in would run close to fifty times.
        return GetR2PApplications()
            .Where(c => erpIds.Contains(c.ErpId)).ToList();
    }
    /// <summary>
    /// Searches only the catalogue from GetApplications(). Templates that exist only in
    /// GetR2PApplications() are never found here, even when a template with the same name exists in
    /// both lists. Single throws InvalidOperationException when no template has exactly this name,
    /// and also when more than one does. Names in GetApplications() must therefore stay unique. The
    /// comparison is ordinal and case-sensitive, so "urlop wypoczynkowy" does not match "Urlop
    /// wypoczynkowy".
    /// </summary>
    public static ApplicationTemplate Find(string name)
    {
        // Here are some traced lookups. Find("Urlop wypoczynkowy") returns the template with ErpId
        // 2997 and balance 14206, not the R2P entry with ErpId 90035. Find("Praca zdalna") returns
        // ErpId 2797, not the R2P one driven by R2RemoteWorkErpId. Find("Dyżur 50%") throws,
        // because that name exists only in the R2P catalogue. Find(null) also throws, since no
        // template in this catalogue has a null Name. Every call builds the whole catalogue before
        // Single scans it.
        return GetApplications().Single(a => a.Name == name);
    }
    /// <summary>
    /// The R2P remote work template reads its ErpId from this field, so code outside the catalogue
    /// can recognise that template by id. It is static readonly, not const, so other assemblies
    /// read the value at run time instead of copying it in at build time.
    /// </summary>
    public static readonly int R2RemoteWorkErpId = 90121;

    /// <summary>
    /// Builds the R2P catalogue from scratch on every call. No instance is shared between calls, so
    /// changing a returned template or its queues never leaks into later calls. Templates are
    /// grouped by CategoryOrder: 0 for working time, 1 for absences, 2 for sick-related absences
    /// and 3 for other absences. Within a category, Order sets the position. Several entries share
    /// the same Order and CategoryOrder, so their relative position depends on how the consumer
    /// sorts ties.
    /// </summary>
    public static ApplicationTemplate[] GetR2PApplications()
    {
        ApplicationTemplate[] applications = [];
        // This collection expression fixes the catalogue order that the filter keeps. Category 1
        // entries come first, then category 0, then categories 2 and 3, and the remote work entry
        // comes last. For example, GetR2PApplications(new[] { 90121, 90048 }) returns the 90048
        // template first and the remote work template second, even though remote work has the
        // lower CategoryOrder. Callers that want grouped display must sort by CategoryOrder and
        // then Order. A filter on { -4 } returns the arduous-work entry, and a filter on { 2997 }
        // returns nothing here.
        applications =
        [
        new ApplicationTemplate()
        {
            // Most absence types in this catalogue come in pairs. The whole-day variant uses
            // DateType Single with TimeRequired false. The hourly variant has the same shortcut,
            // uses SingleTimeOnly and sets TimeRequired true. Because the shortcut is shared,
            // ErpId and Name are what tell the two variants apart. In every entry here,
            // ErpVacationBalanceId and ErpVacationBalanceParentId are null, so no balance is
            // linked to these templates.
            Order = 0,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna (siła wyższa)",
            Shortcut = "NPSW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90048,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna (siła wyższa)",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Every R2P template has a one-step approval chain that holds only the manager
                    // at Order 0. No entry here sets AcceptanceRoleQueue.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 1,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna (siła wyższa) godzinowa",
            Shortcut = "NPSW",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90058,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna (siła wyższa)",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // The hourly variant keeps the same single-step manager approval as its
                    // whole-day pair.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 2,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna (ekw)",
            Shortcut = "NPEK",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90047,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna (ekw)",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Approval is the manager alone, as in the other absence entries of this
                    // catalogue.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 3,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna (ekw) godzinowa",
            Shortcut = "NPEK",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90057,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna (ekw)",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // The hourly variant mirrors its whole-day pair in everything except ErpId,
                    // DateType and TimeRequired.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },

        new ApplicationTemplate()
        {
            Order = 4,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna (uw)",
            Shortcut = "NPUW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90046,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna (uw)",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step, identical to the other entries in category 1.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 5,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna (uw) godzinowa",
            Shortcut = "NPUW",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90056,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna (uw)",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step for the hourly variant.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 6,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna",
            Shortcut = "NP",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90045,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step, at Order 0 like every queue entry in this catalogue.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 7,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "paid",
            Name = "Nieobecność płatna godzinowa",
            Shortcut = "NP",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90055,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Nieobecność płatna godzinowa",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step for the hourly variant.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 8,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "domain",
            Name = "Urlop firmowy",
            Shortcut = "UF",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90044,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop firmowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 9,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "domain",
            Name = "Urlop firmowy godzinowy",
            Shortcut = "UF",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90054,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop firmowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step for the hourly variant.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 10,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "health_and_safety",
            Name = "Urlop rehabilitacyjny",
            Shortcut = "UR",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90043,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop rehabilitacyjny",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // This entry uses SingleTimeOnly but leaves TimeRequired false, unlike the
                    // hourly pairs above. The time fields follow TimeRequired rather than the date
                    // type alone. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 11,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "attach_money",
            Name = "Ekwiwalent za urlop dodatkowy",
            Shortcut = "EKUD",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90042,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Ekwiwalent za urlop dodatkowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Uses SingleTimeOnly with TimeRequired false, like the entry above. Approval
                    // is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 12,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "attach_money",
            Name = "Urlop dodatkowy",
            Shortcut = "UD",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90041,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop dodatkowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 13,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "attach_money",
            Name = "Urlop dodatkowy godzinowy",
            Shortcut = "UD",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90053,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop dodatkowy godzinowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step for the hourly variant.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 14,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "school",
            Name = "Urlop szkoleniowy",
            Shortcut = "US",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90040,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop szkoleniowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 14,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "school",
            Name = "Urlop szkoleniowy godzinowy",
            Shortcut = "US",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90052,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop szkoleniowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Single manager step for the hourly variant. This entry carries the same
                    // Order value as the preceding one, so the sort used by the consumer decides
                    // which of the two appears first.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 15,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "child_care",
            Name = "Urlop opieka nad dzieckiem",
            Shortcut = "UOD",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90039,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop opieka nad dzieckiem",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Uses SingleTimeOnly with TimeRequired false. Approval is a single manager
                    // step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 16,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "event",
            Name = "Urlop okolicznościowy",
            Shortcut = "UO",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90038,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop okolicznościowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Uses SingleTimeOnly with TimeRequired false. Approval is a single manager
                    // step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 17,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "attach_money",
            Name = "Ekwiwalent za urlop wypoczynkowy",
            Shortcut = "EKUW",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90037,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Ekwiwalent za urlop wypoczynkowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Uses SingleTimeOnly with TimeRequired false. Approval is a single manager
                    // step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 18,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "priority_high",
            Name = "Urlop wypoczynkowy na żądanie",
            Shortcut = "UŻ",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90036,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop wypoczynkowy na żądanie",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // Uses SingleTimeOnly with TimeRequired false. Approval is a single manager
                    // step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 19,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "houseboat",
            Name = "Urlop wypoczynkowy",
            Shortcut = "UW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90035,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop wypoczynkowy",
            Color = "#c7dd51",
            PredefinedApplicationType = PredefinedApplicationType.HolidayLeave,
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // This is the only whole-day entry in this catalogue marked
                    // PredefinedApplicationType.HolidayLeave. Code that looks templates up by that
                    // type lands here, not on the hourly variant below.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 20,
            CategoryOrder = 1,
            Category = "Nieobecności",
            Icon = "houseboat",
            Name = "Urlop wypoczynkowy godzinowy",
            Shortcut = "UW",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90050,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "Urlop wypoczynkowy",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // The hourly variant has no PredefinedApplicationType, so a lookup by
                    // HolidayLeave does not return it. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            PredefinedApplicationType=PredefinedApplicationType.R2Arduous,
            Order = 0,
            CategoryOrder = 0,
            Category = "Czas pracy",
            Icon = "av_timer",
            Name = "Praca w szczególnych warunkach lub o szczególnym charakterze",
            Shortcut = "SzW",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = -4,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.Required,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = false,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = true,
            Description = "Zdarzenie godzinowe, które będzie wliczane w ewidencji czasu pracy jako godziny szkodliwe.",
            Color = "#d6d7da",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // This template and the two on-call templates after it use negative ErpIds.
                    // The same -4 id and the same R2Arduous type also appear in GetApplications().
                    // Filtering either catalogue by -4 therefore returns this template. These
                    // entries set WorkTimeConflict false and FilterNoWorkTimeEvent true, and
                    // require a substantiation. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            PredefinedApplicationType=PredefinedApplicationType.R2OnCall50,
            Order = 0,
            CategoryOrder = 0,
            Category = "Czas pracy",
            Icon = "accessibility",
            Name = "Dyżur 50%",
            Shortcut = "D50",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = -5,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.Required,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = false,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = true,
            Description = null,
            Color = "#d6d7da",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // The template is identified by R2OnCall50 and ErpId -5. Description is null
                    // rather than empty, so display code must tolerate a missing description.
                    // Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            PredefinedApplicationType=PredefinedApplicationType.R2OnCall100,
            Order = 0,
            CategoryOrder = 0,
            Category = "Czas pracy",
            Icon = "accessibility",
            Name = "Dyżur 100%",
            Shortcut = "D100",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = -6,
            ShowConflicts = false,
            SubstantiationAccess = ApplicationFieldAccess.Required,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = false,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = true,
            Description = null,
            Color = "#d6d7da",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // The template is identified by R2OnCall100 and ErpId -6. Description is null
                    // here as well. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 1,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "how_to_reg",
            Name = "Chorobowe 100%",
            Shortcut = "Ch100%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90075,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // From here on, the category 2 templates set ShowConflicts true, unlike the
                    // category 1 absences above, which set it false. Their Description is an empty
                    // string, not null. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 2,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "control_point",
            Name = "Chorobowe",
            Shortcut = "Ch",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90073,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 3,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "assignment_late",
            Name = "Chrobowe wypadkowe",
            Shortcut = "ChW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90076,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 4,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "local_hospital",
            Name = "Chrobowe szpitalne",
            Shortcut = "ChS",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90074,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 6,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "accessible_forward",
            Name = "Świadczenie rehabilitacyjne",
            Shortcut = "ŚR",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90077,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step. In the source this entry, Order 6, is listed before the
                    // Order 5 entry further down, so display order relies on sorting by Order
                    // rather than on list position.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 7,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "accessible_forward",
            Name = "Świadczenie rehabilitacyjne wypadkowe",
            Shortcut = "ŚRW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90079,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 5,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "accessible_forward",
            Name = "Świadczenie rehabilitacyjne 100%",
            Shortcut = "ŚR100%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90078,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // This template has Order 5 but sits after the Order 6 and 7 entries. Sort by
                    // Order to place it correctly. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 8,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "child_friendly",
            Name = "Opieka nad dzieckiem",
            Shortcut = "OnD",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90080,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Whole-day variant. Its hourly pair follows, with the same shortcut. Approval
                    // is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 9,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "child_friendly",
            Name = "Opieka nad dzieckiem godzinowy",
            Shortcut = "OnD",
            DateType = ApplicationDateType.OneDay,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90051,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Hourly variant with TimeRequired true, and it keeps ShowConflicts true like
                    // the rest of category 2. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 10,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "accessibility",
            Name = "Opieka inne",
            Shortcut = "OI%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90082,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 11,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "mood",
            Name = "Macierzyński",
            Shortcut = "Mc",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90083,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 12,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "mood",
            Name = "Macierzyński 80%",
            Shortcut = "Mc80%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90084,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 13,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "mood",
            Name = "Macierzyński 81,5%",
            Shortcut = "Mc81,5%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90085,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 14,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "mood",
            Name = "Dodatkowy macierzyński",
            Shortcut = "DMc",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90086,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 15,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "mood",
            Name = "Dodatkowy macierzyński 80%",
            Shortcut = "DMc80%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90087,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 16,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "child_care",
            Name = "Rodzicielski 60%",
            Shortcut = "R60%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90089,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 17,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "child_care",
            Name = "Rodzicielski 70%",
            Shortcut = "R70%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90090,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 18,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "child_care",
            Name = "Rodzicielski 80%",
            Shortcut = "R80%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90091,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 19,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "child_care",
            Name = "Rodzicielski 81,5%",
            Shortcut = "R81,5%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90092,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 20,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "child_care",
            Name = "Rodzicielski 100%",
            Shortcut = "R100%",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90093,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 21,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "card_travel",
            Name = "Zagraniczne wypadek",
            Shortcut = "ZW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90095,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 22,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "card_travel",
            Name = "Zagraniczne",
            Shortcut = "Z",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90094,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 23,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "money_off",
            Name = "Niepłatne inne",
            Shortcut = "Mc",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90072,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // The shortcut here matches the one on the "Macierzyński" entry, so the
                    // shortcut cannot identify this template. Use ErpId or Name instead. Approval
                    // is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 24,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "mood",
            Name = "Ojcowski",
            Shortcut = "Oc",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90088,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 25,
            CategoryOrder = 2,
            Category = "Nieobecności chorobowe",
            Icon = "toll",
            Name = "Niepłatne z tyt.nienabycia prawa do zas.",
            Shortcut = "NzTNPDZ",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90071,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 1,
            CategoryOrder = 3,
            Category = "Nieobecności inne",
            Icon = "money_off",
            Name = "Urlop bezpłatny",
            Shortcut = "UB",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90059,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Category 3 starts here. Its templates also set ShowConflicts true. Approval
                    // is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 2,
            CategoryOrder = 3,
            Category = "Nieobecności inne",
            Icon = "home",
            Name = "Urlop wychowawczy",
            Shortcut = "UWych",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90060,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 3,
            CategoryOrder = 3,
            Category = "Nieobecności inne",
            Icon = "input",
            Name = "Służba wojskowa",
            Shortcut = "SW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90061,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 4,
            CategoryOrder = 3,
            Category = "Nieobecności inne",
            Icon = "speaker_notes_off",
            Name = "Nieobecność nieusprawiedliwiona",
            Shortcut = "SW",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90063,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // The shortcut here matches the one on the entry above, so only ErpId or Name
                    // tells the two apart. Approval is a single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 5,
            CategoryOrder = 3,
            Category = "Nieobecności inne",
            Icon = "speaker_notes",
            Name = "Nieobecność usprawiedliwiona",
            Shortcut = "NU",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90062,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 6,
            CategoryOrder = 3,
            Category = "Nieobecności inne",
            Icon = "assistant",
            Name = "Urlop opiekuńczy",
            Shortcut = "UOk",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = 90064,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = false,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new()
                {
                    // Single manager step.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ]
        },
        new ApplicationTemplate()
        {
            Order = 0,
            CategoryOrder = 0,
            Category = "Czas pracy",
            Icon = "eject",
            Name = "Praca zdalna",
            Shortcut = "PZ",
            DateType = ApplicationDateType.Normal,
            DeputyAccess = ApplicationFieldAccess.Optional,
            ErpId = R2RemoteWorkErpId,
            ShowConflicts = true,
            SubstantiationAccess = ApplicationFieldAccess.None,
            TimeRequired = true,
            UseEmailService = true,
            ErpVacationBalanceId = null,
            WorkTimeConflict = true,
            NumberOfDaysBack = null,
            ErpVacationBalanceParentId = null,
            FilterNoWorkTimeEvent = false,
            Description = "",
            Color = "#c7dd51",
            AcceptanceQueue =
            [
                new ApplicationTemplateAcceptanceQueue()
                {
                    // This is the only template that sets R2EventTypeSubtype. Its ErpId comes from
                    // R2RemoteWorkErpId, so changing that field changes which id matches this
                    // template in GetR2PApplications(erpIds). Unlike the standard remote work
                    // template, it requires a time (TimeRequired true) and checks work-time
                    // conflicts.
                    Type = ApplicationAcceptanceType.Structure,
                    Order = 0
                }
            ],
            R2EventTypeSubtype = R2EventSubType.RemoteWork
        },
        ];

        // Returns a new array on each call. Callers that cache it own their copy.
        return applications;
    }

    /// <summary>
    /// Builds the standard catalogue from scratch on every call, so returned templates are never
    /// shared between calls. Find searches this list. Names here must stay unique, or Find throws
    /// for the repeated name. Categories are ordered as follows: 0 for working time, 1 for
    /// absences, 2 for other requests and 3 for remaining absences. Unlike the R2P catalogue,
    /// several templates here link to leave balances and add extra approval steps by role.
    /// </summary>
    public static ApplicationTemplate[] GetApplications()
    {
        ApplicationTemplate[] applications = [];

        // This list keeps a fixed pattern. Every template with the role step "Specjalista ds.
        // kadr" also has two structure steps at Order 0 and 1. Every template without that role
        // step has a single structure step at Order 0. Keep the pattern when adding an entry. Four
        // templates share ErpVacationBalanceParentId 14211: ErpId 2818, 2898, 2997 and 2996.
        // Filter example: GetApplications(new[] { 2997, 12, 12 }) returns Nadgodziny (12) first
        // and Urlop wypoczynkowy (2997) second, each once, because the filter follows list order
        // and ignores repeats.
        applications =
        [
            new ApplicationTemplate()
            {
                // This entry is listed before lower Order values, so display order depends on
                // sorting by CategoryOrder and then Order, not on list position.
                Order = 5,
                CategoryOrder=1,
                Category="Nieobecności",
                Icon = "money_off",
                Name = "Urlop bezpłatny",
                Shortcut = "UB",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 17,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= false,
                Description = "Urlop bezpłatny",
                Color = "#c7dd51",
                AcceptanceQueue =
                [
                    new()
                    {
                        // Approval runs in Order sequence: first the manager at 0, then the
                        // supervisor at 1. AcceptanceRoleQueue is a separate list with its own
                        // Order numbering starting at 0.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },

                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // This role step is matched by the exact RoleName string. It must equal
                        // the stored role name character for character, including the Polish
                        // diacritics.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 4,
                CategoryOrder=1,
                Category="Nieobecności",
                Icon = "child_care",
                Name = "Urlop z tytułu opieki nad dzieckiem godzinowy",
                Shortcut = "UOg",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 2818,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.Required,
                TimeRequired = true,
                UseEmailService = true,
                ErpVacationBalanceId = 15619,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = 14211,
                FilterNoWorkTimeEvent = false,

                Color = "#3fa9b5",
                Description = "Zwolnienie od pracy z tytułu opieki nad dzieckiem na podstawie art. 188 Kodeksu Pracy (16 godzin w roku) w związku z wychowywaniem przynajmniej jednego dziecka w wieku do 14 lat",
                AcceptanceQueue =
                [
                    new()
                    {
                        // Manager first, then supervisor, then the role queue below. This template
                        // is the hourly counterpart of the one that follows. Both templates point
                        // to the same ErpVacationBalanceParentId, 14211, but to different
                        // ErpVacationBalanceId values, 15619 and 14237. The description caps the
                        // hourly entitlement at 16 hours a year, where the day-based one allows 2
                        // days. 16 hours equals 2 days of 8 hours.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },
                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // The role name must match the stored role exactly.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 3,
                CategoryOrder = 1,
                Category = "Nieobecności",
                Icon = "child_care",
                Name = "Urlop z tytułu opieki nad dzieckiem",
                Shortcut = "UOp",
                DateType = ApplicationDateType.Normal,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 2898,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.Required,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = 14237,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = 14211,
                FilterNoWorkTimeEvent = false,
                Color = "#3f9fb5",
                Description = "Zwolnienie od pracy z tytułu opieki nad dzieckiem na podstawie art. 188 Kodeksu Pracy (2 dni w roku) w związku z wychowywaniem przynajmniej jednego dziecka w wieku do 14 lat",
                AcceptanceQueue =
                [
                    new()
                    {
                        // Only the manager approves here, though the hourly variant above also
                        // needs a supervisor and the role step. Substantiation is Required.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=0,
                Category="Czas pracy",
                Icon = "timelapse",
                Name = "Nadgodziny",
                Shortcut = "Nh",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 12,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.Required,
                TimeRequired = true,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = false,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= false,
                Description = "Nadgodziny",
                Color = "#8992c5", AcceptanceQueue =
                [
                    new()
                    {
                        // This template sets WorkTimeConflict false, so overtime is not checked
                        // against scheduled work time. Substantiation is Required. Approval is a
                        // single manager step.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder = 1,
                Category="Nieobecności",
                Icon = "beach_access",
                Name = "Urlop wypoczynkowy",
                Shortcut = "UW",
                DateType = ApplicationDateType.Normal,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 2997,
                ShowConflicts = true,
                SubstantiationAccess = ApplicationFieldAccess.Required,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = 14206,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId= 14211,
                FilterNoWorkTimeEvent= false,
                Description = "Urlop wypoczynkowy",
                PredefinedApplicationType = PredefinedApplicationType.HolidayLeave,
                Color = "#3fb549", AcceptanceQueue =
                [
                    new()
                    {
                        // This is the only template here marked HolidayLeave, and it is the only
                        // one in this catalogue with ShowConflicts true. It uses balance 14206
                        // under parent 14211. Approval is a single manager step.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 1,
                CategoryOrder = 1,
                Category="Nieobecności",
                Icon = "local_hotel",
                Name = "Urlop wypoczynkowy na żądanie",
                Shortcut = "NŻ",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 2996,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = 14205,
                WorkTimeConflict = true,
                NumberOfDaysBack = 3,
                ErpVacationBalanceParentId = 14211,
                FilterNoWorkTimeEvent= false,
                Description = "Przysługują 4 dni w roku umniejszając bilans urlopu wypoczynkowego",
                Color = "#d6e429", AcceptanceQueue =
                [
                    new()
                    {
                        // NumberOfDaysBack 3 limits how far back the request may be dated, whereas
                        // null on other templates sets no such limit. This template uses balance
                        // 14205 under the same parent 14211 as the holiday leave, which matches
                        // its description: the 4 days a year reduce the holiday balance. Approval
                        // is a single manager step.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 2,
                CategoryOrder = 1,
                Category="Nieobecności",
                Icon = "assignment",
                Name = "Urlop okolicznościowy",
                Shortcut = "UOk",
                DateType = ApplicationDateType.Normal,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 2899,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = true,
                NumberOfDaysBack = 3,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent = false,
                Description = "Urlop okolicznościowy na podstawie Rozporządzenia Ministra Pracy i Polityki Socjalnej z dnia 15.05.1996r. w sprawie sposobu usprawiedliwiania nieobecności w pracy oraz udzielania pracownikom zwolnień od pracy",
                Color = "#3fa9b5", AcceptanceQueue =
                [
                    new()
                    {
                        // NumberOfDaysBack is 3 here too, but no balance is linked. Approval goes
                        // manager, then supervisor, then the role queue.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },
                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // The role name must match the stored role exactly.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=3,
                Category = "Pozostałe nieobecności",
                Icon = "money_off",
                Name = "Nieobecność usprawiedliwiona godzinowa niepłatna",
                Shortcut = "GNP",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 94,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = true,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= false,
                Description = "Nieobecność usprawiedliwiona w ramach jednego dnia pracy z uwzględnieniem dokładnego czasu jej trwania.",
                Color = "#b58c3f", AcceptanceQueue =
                [
                    new()
                    {
                        // Hourly (SingleTimeOnly with TimeRequired true). Approval goes manager,
                        // then supervisor, then the role queue. All four templates in category 3
                        // share Order 0, so their relative order depends on how the consumer sorts
                        // ties.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },

                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // The role name must match the stored role exactly.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=3,
                Category = "Pozostałe nieobecności",
                Icon = "report_off",
                Name = "Nieobecność usprawiedliwiona godzinowa płatna",
                Shortcut = "NGP",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 92,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = true,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= false,
                Description = "Nieobecność usprawiedliwiona w ramach jednego dnia pracy z uwzględnieniem dokładnego czasu jej trwania.",
                Color = "#cfb67e", AcceptanceQueue =
                [
                    new()
                    {
                        // Same chain as the unpaid hourly variant above: manager, supervisor, then
                        // role.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },

                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // The role name must match the stored role exactly.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=3,
                Category = "Pozostałe nieobecności",
                Icon = "money_off",
                Name = "Nieobecność całodzienna usprawiedliwiona niepłatna",
                Shortcut = "NNP",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 48,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= false,
                Color = "#b5873f", AcceptanceQueue =
                [
                    new()
                    {
                        // Uses SingleTimeOnly with TimeRequired false. This entry sets no
                        // Description, so the property keeps its default value. Approval goes
                        // manager, then supervisor, then role.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },

                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // The role name must match the stored role exactly.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=3,
                Category = "Pozostałe nieobecności",
                Icon = "report_off",
                Name = "Nieobecność całodzienna usprawiedliwiona płatna",
                Shortcut = "NCP",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 71,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = true,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= false,
                Color = "#d9a872", AcceptanceQueue =
                [
                    new()
                    {
                        // This entry also leaves Description unset. Approval goes manager, then
                        // supervisor, then role.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },

                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // The role name must match the stored role exactly.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=0,
                Category="Czas pracy",
                Icon = "laptop_mac",
                Name = "Praca zdalna",
                Shortcut = "PZ",
                DateType = ApplicationDateType.Normal,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = 2797,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.Required,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = false,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= true,
                Description = "Zdarzenie oznacza w kalendarzu dni w których pracownik etatowy świadczył pracę zdalnie (tzw. home office). Nie wpływa na wyliczenie wynagrodzenia.",
                Color = "#d6d7da", AcceptanceQueue =
                [
                    new()
                    {
                        // This template sets WorkTimeConflict false and FilterNoWorkTimeEvent
                        // true. Per its description, it marks remote days without affecting pay.
                        // It has a different ErpId from the R2P remote work template, so the two
                        // catalogues match different ids. Approval is a single manager step.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    }
                ]
            },

            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=2,
                Category="Inne",
                Icon = "attach_money",
                Name = "Zaświadczenie o zarobkach",
                Shortcut = "ZoZ",
                DateType = ApplicationDateType.Reason,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = -1,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = false,
                NumberOfDaysBack = 0,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= true,
                Description = "W uzasadnieniu należy wpisać z jakiego okresu ma być wystawione zaświadczenie oraz czy kwoty mają być brutto czy netto",
                Color = "#d5d5d5", AcceptanceQueue =
                [
                    new()
                    {
                        // Certificate requests use DateType Reason and NumberOfDaysBack 0, and
                        // carry negative ErpIds, -1 here and -2 below. The description says the
                        // period and gross or net amounts go into the justification text. Approval
                        // is a single manager step.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                Order = 0,
                CategoryOrder=2,
                Category="Inne",
                Icon = "work_outline",
                Name = "Zaświadczenie o zatrudnieniu",
                Shortcut = "ZZt",
                DateType = ApplicationDateType.Reason,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = -2,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.None,
                TimeRequired = false,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = false,
                NumberOfDaysBack = 0,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent= true,
                Description = "W uzasadnieniu należy podać w jakim celu potrzebne jest zaświadczenie",
                Color = "#dcdcdc",
                AcceptanceQueue =
                [
                    new()
                    {
                        // This certificate needs the manager, then the supervisor, then the role
                        // queue. The earnings certificate above needs only the manager.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    },
                    new()
                    {
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 1
                    }
                ],
                AcceptanceRoleQueue =
                [
                    new()
                    {
                        // The role name must match the stored role exactly.
                        RoleName = "Specjalista ds. kadr",
                        Order = 0
                    }
                ]
            },
            new ApplicationTemplate()
            {
                PredefinedApplicationType=PredefinedApplicationType.R2Arduous,
                Order = 0,
                CategoryOrder = 0,
                Category = "Czas pracy",
                Icon = "av_timer",
                Name = "Praca w szczególnych warunkach lub o szczególnym charakterze",
                Shortcut = "SzW",
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                ErpId = -4,
                ShowConflicts = false,
                SubstantiationAccess = ApplicationFieldAccess.Required,
                TimeRequired = true,
                UseEmailService = true,
                ErpVacationBalanceId = null,
                WorkTimeConflict = false,
                NumberOfDaysBack = null,
                ErpVacationBalanceParentId = null,
                FilterNoWorkTimeEvent = true,
                Description = "Zdarzenie godzinowe, które będzie wliczane w ewidencji czasu pracy jako godziny szkodliwe.",
                Color = "#d6d7da",
                AcceptanceQueue =
                [
                    new ApplicationTemplateAcceptanceQueue()
                    {
                        // The ErpId and PredefinedApplicationType here match the first category 0
                        // entry of the R2P catalogue. An erpIds filter containing -4 therefore
                        // returns this template from either catalogue. Approval is a single
                        // manager step.
                        Type = ApplicationAcceptanceType.Structure,
                        Order = 0
                    }
                ]
            }
        ];

        // Returns a new array on each call. Find and the filtering overload each rebuild it, so
        // repeated lookups allocate the whole catalogue every time.
        return applications;
    }
}
