/*
 * Carries the data for one calendar table page and derives per-column totals from its rows.
 * Callers fill the public properties, then call SetVerticalSummaryParameters; until all three
 * settings are set, VerticalSummaries yields nothing. Each enumeration of VerticalSummaries
 * regroups the schedules of every row in Array, sums their minutes or integer values per group,
 * and builds display text and tooltips. Tooltips for extra columns are read from Columns by index.
 */
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Domain.Helpers;
using System.Linq;

namespace Application.CaApplication.Calendar.Queries;

public class TableQueryResult
{
    /// <summary>
    /// These three fields are null until SetVerticalSummaryParameters runs. Together they gate the
    /// summary calculation, and they choose both the grouping and the tooltip text.
    /// </summary>
    private Core.Models.Enums.GroupBy? _groupBy;
    private YearSort? _yearSort;
    private CalendarTableColumnViewType? _columnViewType;

    public int BillingPeriodInterval { get; set; }
    public Domain.Common.UnixTimestamp BillingPeriodStartDate { get; set; }
    public Domain.Common.UnixTimestamp StartDate { get; set; }
    public Domain.Common.UnixTimestamp EndDate { get; set; }
    public int ItemsCount { get; set; }
    public UserDetails SelectedUser { get; set; }
    public List<ColumnViewModel> Columns { get; set; }
    public List<TableLegend> ScheduleLegend { get; set; }
    public List<TableLegend> ApplicationLegend { get; set; }

    /// <summary>
    /// The table rows. Each row's Schedules list is the only input to the vertical summaries.
    /// </summary>
    public List<TableItem> Array { get; set; }

    public void SetVerticalSummaryParameters(Core.Models.Enums.GroupBy groupBy, YearSort sortType, CalendarTableColumnViewType columnViewType)
    {
        _groupBy = groupBy;
        _yearSort = sortType;
        _columnViewType = columnViewType;
    }

    /// <summary>
    /// The summaries are recomputed on every enumeration because the iterator is deferred. An
    /// unsupported grouping throws only when enumeration starts, not when the property is read.
    /// </summary>
    public IEnumerable<TableVerticalSummary> VerticalSummaries => CalculateVerticalSummaries();

    private IEnumerable<TableVerticalSummary> CalculateVerticalSummaries()
    {
        // If any of the three settings is missing, the iterator ends with no items rather than
        // failing.
        if (_yearSort is not null && _groupBy is not null && _columnViewType is not null)
        {
            // A billing period groups by column. Year rows sorted by day of week group by each
            // schedule's position in its row, so the same weekday slot lines up across rows; extra
            // columns get a null index and group by AdditionalColumnIndex alone. Other year and
            // month layouts group by day of month of the column timestamp, extra columns likewise by
            // AdditionalColumnIndex alone.
            var groups = _groupBy switch
            {
                Core.Models.Enums.GroupBy.BillingPeriod => Array.SelectMany(x => x.Schedules).GroupBy(x
                    => new
                    {
                        x.ColumnIndex,
                        x.AdditionalColumnIndex,
                        x.HideTop,
                        x.IntVal
                    }),
                Core.Models.Enums.GroupBy.Year when _yearSort == YearSort.ByDayOfWeek => Array.SelectMany(x
                    => x.Schedules
                               .Select((schedule, index) => new { schedule, index }))
                .GroupBy(x => new
                {
                    ColumnIndex = x.schedule.AdditionalColumn
                        ? null
                        : (long?)x.index,
                    x.schedule.AdditionalColumnIndex,
                    HideTop = (bool?)false,
                    x.schedule.IntVal
                }, x => x.schedule),
                Core.Models.Enums.GroupBy.Year or Core.Models.Enums.GroupBy.Month => Array.SelectMany(x => x.Schedules)
        .GroupBy(x => new
        {
            ColumnIndex = x.ColumnIndex is null ? null : (long?)((Domain.Common.UnixTimestamp)x.ColumnIndex).ToDateTime().Day,
            x.AdditionalColumnIndex,
            x.HideTop,
            x.IntVal
        }),
                _ => throw new ArgumentOutOfRangeException()
            };

            // A group keyed by neither a column nor an extra column produces no summary. This
            // happens, for example, to schedules whose ColumnIndex and AdditionalColumnIndex are
            // both null.
            foreach (var item in groups.Where(x => x.Key.ColumnIndex is not null || x.Key.AdditionalColumnIndex is not null))
            {
                bool additionalColumn = item.Key.AdditionalColumnIndex is not null;
                string top = string.Empty;
                string bottom;
                double topMinutes = 0d;
                double bottomMinutes = 0d;
                if (!item.Key.IntVal)
                {
                    // Sums top and bottom minutes in a single pass, skipping nulls. For example,
                    // tops of 480 and 450 with bottoms of null and 420 give totals of 930 and 420.
                    var minutes = item.Aggregate((acc: 0d, acc2: 0d), (acc, v) => (v.TopMinutes is not null
                    ? acc.acc + v.TopMinutes.Value
                    : acc.acc, v.BottomMinutes is not null
                    ? acc.acc2 + v.BottomMinutes.Value
                    : acc.acc2));
                    topMinutes = minutes.acc;
                    bottomMinutes = minutes.acc2;
                    // A zero top total is shown as blank. A zero bottom total is still formatted
                    // as a time in extra columns, so their bottom cell is never blank.
                    top = topMinutes == 0d ? string.Empty : TimeSpan.FromMinutes(topMinutes).ToShortTime();
                    bottom = bottomMinutes != 0d || additionalColumn ? TimeSpan.FromMinutes(bottomMinutes).ToShortTime() : string.Empty;
                }
                else
                {
                    // Integer groups add up the Bottom strings as numbers, and a Bottom that does
                    // not parse as an int throws here. In this branch Top stays empty and both
                    // minute totals stay 0.
                    bottom = item.Select(x => int.Parse(x.Bottom)).Sum().ToString();
                }

                // HideTop defaults to false when its key is null; under day-of-week year grouping
                // it is always false. Only extra columns take a background colour, copied from the
                // group's first schedule. Only the extra column with index 0 gets a left border.
                yield return new()
                {
                    ColumnIndex = item.Key.ColumnIndex,
                    AdditionalColumnIndex = item.Key.AdditionalColumnIndex,
                    HideTop = item.Key.HideTop ?? false,
                    TopMinutes = topMinutes,
                    BottomMinutes = bottomMinutes,
                    Top = top,
                    Bottom = bottom,
                    ToolTip = !additionalColumn
                        ? GenerateTooltipColumn(top, bottom)
                        : GenerateTooltipAdditionalColumn(item.Key.AdditionalColumnIndex.Value, top, bottom),
                    BackgroundColor = additionalColumn
                        ? item.FirstOrDefault()?.BackgroundColor
                        : null,
                    BorderLeft = item.Key.AdditionalColumnIndex == 0
                              ? Constants.Borders.GetBorder("#000000", "2px")
                              : null,
                };
            }
        }
    }

    /// <summary>
    /// Only called for non-extra columns after the null check, so _columnViewType.Value is set. The
    /// tooltip is blank when there is no top value, and the bottom line is appended only when
    /// bottom has text. ScheduleTopHeight and ScheduleTopWidth produce identical text.
    /// </summary>
    private string GenerateTooltipColumn(string top, string bottom)
    {
        bool hasTop = !string.IsNullOrEmpty(top);
        bool hasBottom = !string.IsNullOrEmpty(bottom);
        return _columnViewType.Value switch
        {
            CalendarTableColumnViewType.Default => hasTop ? $"Podsumowanie strony\nIlość godzin do przepracowania: {top}{(hasBottom ? $"\nPrzepracowane godziny: {bottom}" : string.Empty)}" : string.Empty,
            CalendarTableColumnViewType.ScheduleBoth => hasTop ? $"Podsumowanie strony\nPoczątek planowanej pracy: {top}{(hasBottom ? $"\nKoniec planowanej pracy: {bottom}" : string.Empty)}" : string.Empty,
            CalendarTableColumnViewType.ScheduleTopHeight => hasTop ? $"Podsumowanie strony\nGodziny harmonogramu: {top}{(hasBottom ? $"\nOdebrane godziny: {bottom}" : string.Empty)}" : string.Empty,
            CalendarTableColumnViewType.ScheduleTopWidth => hasTop ? $"Podsumowanie strony\nGodziny harmonogramu: {top}{(hasBottom ? $"\nOdebrane godziny: {bottom}" : string.Empty)}" : string.Empty,
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    /// <summary>
    /// The AdditionalColumnIndex is used directly as an index into Columns, so an index past its
    /// end throws. The bottom line is always written, even when bottom is empty.
    /// </summary>
    private string GenerateTooltipAdditionalColumn(int columnIndex, string top, string bottom)
    {
        string displayTop = string.IsNullOrEmpty(top) ? string.Empty : $"Podsumowanie godzin harmonogramu: {top}\n";
        return $"Podsumowanie strony\n{displayTop}{Columns[columnIndex].Tooltip}: {bottom}";
    }
}
