/*
 * Loads one bonus workflow by user application id and turns it into a read-only detail response
 * for the client. The handler reads the workflow with its lines, employees, attachments and
 * history in one query, then reads the external acceptance base URL from the owning application in
 * a second query. Lines, attachments and history are sorted and projected in memory. Each line
 * gets a link built from that URL and the employee's ERP id for the workflow's company. A summary
 * table is added only once the workflow has been finalized.
 */
using Application.Abstractions;
using Application.Core;
using Domain;
using Domain.BonusWorkflow;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using System.Net;

namespace Application.CaApplication.UserApplications.Queries.BonusWorkflow;

/// <summary>
/// Query handler that returns a not-found failure or a fully populated detail resource.
/// </summary>
public sealed class GetBonusWorkflowQueryHandler(
    IAppDbContext context,
    IBonusWorkflowPermissionService permissionService)
    : IQueryHandler<GetBonusWorkflowQuery, BonusWorkflowDetailsResource>
{
    public async Task<Result<BonusWorkflowDetailsResource>> Handle(GetBonusWorkflowQuery request, CancellationToken cancellationToken)
    {
        // The query is read-only, so tracking is off. Lines are included twice so that both the
        // employee foreign-id chain and the attachments load; the foreign ids are needed later to
        // resolve ERP ids.
        var workflow = await context.BonusWorkflowData
            .AsNoTracking()
            .Include(w => w.UserApplication)
            .Include(w => w.Lines)
            .ThenInclude(l => l.Employee)
            .ThenInclude(e => e.ForeignIds)
            .Include(w => w.Lines)
            .ThenInclude(l => l.Attachments)
            .Include(w => w.History)
            .ThenInclude(h => h.PerformedByUser)
            .FirstOrDefaultAsync(w => w.UserApplicationId == request.UserApplicationId, cancellationToken);

        // A missing workflow ends the request here, before any permission check or second query
        // runs.
        if (workflow is null)
        {
            return Result<BonusWorkflowDetailsResource>.Failure("Bonus workflow not found.", HttpStatusCode.NotFound);
        }

        // This runs after loading because the permission service works on the loaded entity; its
        // result may be null and is passed through unchanged.
        var permittedWorkflowLevel = permissionService.ResolvePermittedWorkflowLevel(workflow);
        // This is null when the workflow has no loaded user application, which later makes every
        // line's external URL null.
        var companyId = workflow.UserApplication?.CompanyId;

        // The base URL is read once per request and shared by all lines. If no application
        // matches, it is null and no line gets a link.
        var externalUrl = await context.Applications
            .AsNoTracking()
            .Where(a => a.Id == workflow.UserApplication!.ApplicationId)
            .Select(a => a.BonusConfiguration.ExternalUrlForBonusAcceptanceSystem)
            .FirstOrDefaultAsync(cancellationToken);

        // The line and attachment order follows Id, while history follows CreatedAt, so the client
        // sees a stable order across requests.
        var response = new BonusWorkflowDetailsResource
        {
            UserApplicationId = workflow.UserApplicationId,
            SettlementYear = workflow.SettlementYear,
            SettlementMonth = workflow.SettlementMonth,
            WorkflowPath = workflow.WorkflowPath,
            CurrentWorkflowLevel = workflow.CurrentWorkflowLevel,
            PermittedWorkflowLevel = permittedWorkflowLevel,
            RequiresBoardApproval = workflow.RequiresBoardApproval,
            CanBeApprovedByHrInsteadOfBoard = workflow.CanBeApprovedByHrInsteadOfBoard,
            ReturnComment = workflow.ReturnComment,
            FinalizedAt = workflow.FinalizedAt,
            ExportedToR2PlatnikAt = workflow.ExportedToR2PlatnikAt,
            Lines = workflow.Lines.OrderBy(l => l.Id).Select(l => new BonusWorkflowLineDetailsResource
            {
                Id = l.Id,
                EmployeeId = l.EmployeeId,
                EmployeeDisplayName = l.Employee?.DisplayName,
                ExternalAcceptanceSystemUrl = BuildExternalAcceptanceSystemUrl(
                    externalUrl,
                    companyId.HasValue ? l.Employee?.GetErpId(companyId.Value) : null,
                    workflow.SettlementYear,
                    workflow.SettlementMonth),
                EngagementBonusPercent = l.EngagementBonusPercent,
                FirstLevelBonusPercent = l.FirstLevelBonusPercent,
                SecondLevelBonusPercent = l.SecondLevelBonusPercent,
                BoardBonusPercent = l.BoardBonusPercent,
                FinalBonusPercent = l.FinalBonusPercent,
                FirstLevelComment = l.FirstLevelComment,
                SecondLevelComment = l.SecondLevelComment,
                BoardComment = l.BoardComment,
                FullJustification = l.FullJustification,
                Attachments = l.Attachments.OrderBy(a => a.Id).Select(a => new BonusWorkflowLineAttachmentDetailsResource
                {
                    Id = a.Id,
                    FileName = a.FileName,
                    ContentType = a.ContentType,
                    Size = a.Size,
                    CreatedAt = a.CreatedAt,
                    CreatedByUserId = a.CreatedByUserId
                }).ToList()
            }).ToList(),
            History = workflow.History.OrderBy(h => h.CreatedAt).Select(h => new BonusWorkflowHistoryDetailsResource
            {
                Id = h.Id,
                FromLevel = h.FromLevel,
                ToLevel = h.ToLevel,
                CreatedAt = h.CreatedAt,
                PerformedByUserId = h.PerformedByUserId,
                PerformedByDisplayName = h.PerformedByUser?.DisplayName,
                Comment = h.Comment
            }).ToList(),
            FinalizedSummary = BuildFinalizedSummary(workflow)
        };

        // The response always carries Lines and History lists, which may be empty.
        return Result.Success(response);
    }

    /// <summary>
    /// Builds the post-finalization summary in line-Id order, or returns null while FinalizedAt is
    /// unset so clients can tell an unfinished workflow from one with no lines.
    /// </summary>
    private static List<BonusWorkflowFinalizedSummaryRowResource>? BuildFinalizedSummary(BonusWorkflowData workflow)
    {
        if (workflow.FinalizedAt is null)
        {
            return null;
        }

        return workflow.Lines
            .OrderBy(l => l.Id)
            .Select(l => new BonusWorkflowFinalizedSummaryRowResource
            {
                LineId = l.Id,
                EmployeeDisplayName = l.Employee?.DisplayName,
                MaxBonusPercent = l.EngagementBonusPercent,
                RequestedBonusPercent = ResolveRequestedBonusPercent(l, workflow.WorkflowPath),
                Justification = ResolveJustification(l),
                FinalBonusPercent = l.FinalBonusPercent
            })
            .ToList();
    }

    /// <summary>
    /// Picks the most senior non-blank comment: board first, then second level, then first level. A
    /// comment that holds only whitespace is skipped, so a board comment of "  " falls through to
    /// the second-level comment.
    /// </summary>
    private static string? ResolveJustification(BonusWorkflowLine line)
    {
        if (!string.IsNullOrWhiteSpace(line.BoardComment))
        {
            return line.BoardComment;
        }

        if (!string.IsNullOrWhiteSpace(line.SecondLevelComment))
        {
            return line.SecondLevelComment;
        }

        if (!string.IsNullOrWhiteSpace(line.FirstLevelComment))
        {
            return line.FirstLevelComment;
        }

        return null;
    }

    /// <summary>
    /// The requested percent depends on the path. FirstLevelOnly reports the first-level value and
    /// SecondLevelAfterFirst the second-level value; any other path yields null.
    /// </summary>
    private static decimal? ResolveRequestedBonusPercent(BonusWorkflowLine line, BonusWorkflowPath workflowPath)
    {
        return workflowPath switch
        {
            BonusWorkflowPath.FirstLevelOnly => line.FirstLevelBonusPercent,
            BonusWorkflowPath.SecondLevelAfterFirst => line.SecondLevelBonusPercent,
            _ => null
        };
    }

    /// <summary>
    /// Returns null when the base URL is blank or the ERP id is unknown, so the client shows no
    /// link rather than a broken one.
    /// </summary>
    private static string? BuildExternalAcceptanceSystemUrl(
        string? baseUrl,
        int? employeeErpId,
        int settlementYear,
        int settlementMonth)
    {
        if (string.IsNullOrWhiteSpace(baseUrl) || employeeErpId is null)
        {
            return null;
        }

        // The ERP id is zero-padded to at least three digits and the month to two, using invariant
        // culture. For example, ERP id 7 and month 3 give "007_<year>_03", appended directly to
        // the base URL with no separator added.
        var erp = employeeErpId.Value.ToString("D3", CultureInfo.InvariantCulture);
        var year = settlementYear.ToString(CultureInfo.InvariantCulture);
        var month = settlementMonth.ToString("D2", CultureInfo.InvariantCulture);

        return $"{baseUrl}{erp}_{year}_{month}";
    }
}

/// <summary>
/// Response shape for one workflow. FinalizedSummary stays null until the workflow is finalized,
/// and the collections default to empty lists.
/// </summary>
public sealed class BonusWorkflowDetailsResource
{
    public int UserApplicationId { get; set; }
    public int SettlementYear { get; set; }
    public int SettlementMonth { get; set; }
    public BonusWorkflowPath WorkflowPath { get; set; }
    public BonusWorkflowLevel CurrentWorkflowLevel { get; set; }
    /// <summary>
    /// Level returned by the permission service for this workflow; null when the service resolves
    /// none.
    /// </summary>
    public BonusWorkflowLevel? PermittedWorkflowLevel { get; set; }
    public bool RequiresBoardApproval { get; set; }
    public bool CanBeApprovedByHrInsteadOfBoard { get; set; }
    public string? ReturnComment { get; set; }
    public DateTime? FinalizedAt { get; set; }
    public DateTime? ExportedToR2PlatnikAt { get; set; }
    public List<BonusWorkflowFinalizedSummaryRowResource>? FinalizedSummary { get; set; }
    public List<BonusWorkflowLineDetailsResource> Lines { get; set; } = [];
    public List<BonusWorkflowHistoryDetailsResource> History { get; set; } = [];
}

/// <summary>
/// One summary row per line. Max, requested and final percents sit side by side with a single
/// chosen justification.
/// </summary>
public sealed class BonusWorkflowFinalizedSummaryRowResource
{
    public int LineId { get; set; }
    public string? EmployeeDisplayName { get; set; }
    /// <summary>
    /// Filled from the line's engagement bonus percent.
    /// </summary>
    public decimal? MaxBonusPercent { get; set; }
    public decimal? RequestedBonusPercent { get; set; }
    public string? Justification { get; set; }
    public decimal? FinalBonusPercent { get; set; }
}

/// <summary>
/// Full per-line detail, including every level's percent and comment.
/// </summary>
public sealed class BonusWorkflowLineDetailsResource
{
    public int Id { get; set; }
    public string EmployeeId { get; set; } = default!;
    public string? EmployeeDisplayName { get; set; }
    /// <summary>
    /// Null whenever the base URL, the company id or the employee's ERP id is missing.
    /// </summary>
    public string? ExternalAcceptanceSystemUrl { get; set; }
    public decimal? EngagementBonusPercent { get; set; }
    public decimal? FirstLevelBonusPercent { get; set; }
    public decimal? SecondLevelBonusPercent { get; set; }
    public decimal? BoardBonusPercent { get; set; }
    public decimal? FinalBonusPercent { get; set; }
    public string? FirstLevelComment { get; set; }
    public string? SecondLevelComment { get; set; }
    public string? BoardComment { get; set; }
    public string? FullJustification { get; set; }
    public List<BonusWorkflowLineAttachmentDetailsResource> Attachments { get; set; } = [];
}

/// <summary>
/// Attachment metadata only; file content is not included.
/// </summary>
public sealed class BonusWorkflowLineAttachmentDetailsResource
{
    public int Id { get; set; }
    public string FileName { get; set; } = default!;
    public string ContentType { get; set; } = default!;
    public long Size { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? CreatedByUserId { get; set; }
}

/// <summary>
/// One level transition. History items are ordered by CreatedAt when projected.
/// </summary>
public sealed class BonusWorkflowHistoryDetailsResource
{
    public int Id { get; set; }
    public BonusWorkflowLevel FromLevel { get; set; }
    public BonusWorkflowLevel ToLevel { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? PerformedByUserId { get; set; }
    /// <summary>
    /// Null when the performing user was not loaded.
    /// </summary>
    public string? PerformedByDisplayName { get; set; }
    public string? Comment { get; set; }
}
