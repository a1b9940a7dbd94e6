/*
 * An Entity Framework Core migration that adds two non-nullable columns: LastBalance (a double) on
 * OvertimeSummaries and ClosureType (an int) on CompanyOvertimeConfigurations. Down drops both
 * columns, so any values stored in them are lost on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20210117134740_OvertimeLastBalance")]
    public partial class OvertimeLastBalance: Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows that already exist get 0.0 here, because the column cannot hold null.
            migrationBuilder.AddColumn<Double>(
                name: "LastBalance",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0.0);

            #region Overtime

            // Configurations that already exist get 0 as their closure type.
            migrationBuilder.AddColumn<int>(
                name: "ClosureType",
                table: "CompanyOvertimeConfigurations",
                nullable: false,
                defaultValue: 0);
            #endregion
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "LastBalance",
                table: "OvertimeSummaries");

            #region Overtime

            migrationBuilder.DropColumn(
                name: "ClosureType",
                table: "CompanyOvertimeConfigurations");
            #endregion
        }
    }
}
