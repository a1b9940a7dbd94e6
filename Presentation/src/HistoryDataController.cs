/*
 * Describes the nested grid a payroll view is drawn from. A Section owns Columns, each Column owns
 * Rows, and each Row owns Elements, and Order on every level gives the display position. The
 * shapes only carry data; they have no behavior of their own.
 */
using Domain.SalaryConfigurations;

namespace Presentation.Controllers;

/// <summary>
/// Holds the grid shapes of the payroll view (sections, columns, rows, elements) that the salary
/// configuration actions answer with. It has no actions of its own.
/// </summary>
public static class HistoryDataController
{
    public static class Grid
    {
        public class Section
        {
            public int Id { get; set; }
            public int Order { get; set; }
            public string? Title { get; set; }
            public string? SubTitle { get; set; }
            public SalaryConfigurationType Type { get; set; }
            public bool CanDelete { get; set; }
            /// <summary>
            /// Child collections start as empty lists, so a new Section, Column or Row serializes
            /// with an empty array rather than null unless a caller sets null.
            /// </summary>
            public List<Column> Columns { get; set; } = [];
        }

        public class Column
        {
            public int Id { get; set; }
            public int Order { get; set; }
            public string? Title { get; set; }
            public bool CanDelete { get; set; }
            public int? ColumnWidth { get; set; }
            public List<Row> Rows { get; set; } = [];
        }

        public class Row
        {
            public int Id { get; set; }
            public int Order { get; set; }
            public string? Title { get; set; }
            public string? Discriminator { get; set; }
            public List<Element> Elements { get; set; } = [];
        }

        public class Element
        {
            public int Id { get; set; }
            public int Order { get; set; }
            public string? Title { get; set; }
            /// <summary>
            /// ElementId and ParentId are both nullable, so an element can refer to no HR element
            /// at all; the request models in SalaryController carry the same pair.
            /// </summary>
            public int? ElementId { get; set; }
            public string? FullPath { get; set; }
            public int? ParentId { get; set; }
            public int? ColumnWidth { get; set; }
            public bool HideZeroValues { get; set; }
            public string? CalculateType { get; set; }
            public string? Type { get; set; }
        }
    }
}
