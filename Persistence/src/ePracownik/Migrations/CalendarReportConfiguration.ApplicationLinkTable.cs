/*
 * Defines the key and foreign-key constraints of the link table that pairs calendar report
 * configurations with applications. Table receives a CreateTableBuilder typed over a holder of the
 * two column builders, so its lambdas pick columns by property name.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class CalendarReportConfiguration : Migration
    {
        /// <summary>
        /// Each property holds the builder of one added column; the constraint lambdas in Table
        /// select columns through these properties.
        /// </summary>
        private sealed class CalendarReportConfigurationApplicationColumns
        {
            public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> CalendarReportConfigurationId { get; set; }

            public Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> ApplicationId { get; set; }
        }

        private void Table(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<CalendarReportConfigurationApplicationColumns> table)
        {
            // The composite key lets each configuration and application pair appear at most once.
            table.PrimaryKey("PK_CalendarReportConfigurationApplication", x => new { x.CalendarReportConfigurationId, x.ApplicationId });
            // Cascade means deleting an application also deletes its link rows.
            table.ForeignKey(
                name: "FK_CalendarReportConfigurationApplication_Applications_ApplicationId",
                column: x => x.ApplicationId,
                principalTable: "Applications",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            // Restrict blocks deleting a configuration while any link row still references it.
            table.ForeignKey(
                name: "FK_CalendarReportConfigurationApplication_CalendarReportConfigurations_CalendarReportConfigurationId",
                column: x => x.CalendarReportConfigurationId,
                principalTable: "CalendarReportConfigurations",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
