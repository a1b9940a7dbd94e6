/*
 * Adds seven columns across three tables, one to Overtimes, one to HrComponentDictionaryValue and
 * five to CompanyOvertimeConfigurations, and removes the same seven on rollback. The attributes
 * bind the migration to AppDbContext and give it the id that Entity Framework Core uses to order
 * and record applied migrations. Up and Down are invoked by the migrations runner, never directly.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210115134903_OvertimeConfiguration")]
    public partial class OvertimeConfiguration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of 0 is what lets existing Overtimes
            // rows receive a value instead of violating NOT NULL.
            migrationBuilder.AddColumn<int>(
                name: "ErpStatus",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0
                );

            migrationBuilder.AddColumn<string>(
                name: "Length",
                table: "HrComponentDictionaryValue",
                nullable: true
                );

            // Every existing configuration row gets Deadline 7, and inserts that omit the column
            // also get 7 from the database default.
            migrationBuilder.AddColumn<int>(
                name: "Deadline",
                table: "CompanyOvertimeConfigurations",
                nullable: false,
                defaultValue: 7
                );

            // These four nullable int columns leave existing rows null; no foreign key or index is
            // created for them here.
            migrationBuilder.AddColumn<int>(
                name: "LastBalanceId",
                table: "CompanyOvertimeConfigurations",
                nullable: true
                );

            migrationBuilder.AddColumn<int>(
                name: "LastBalanceParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true
                );

            migrationBuilder.AddColumn<int>(
                name: "PeriodId",
                table: "CompanyOvertimeConfigurations",
                nullable: true
                );

            migrationBuilder.AddColumn<int>(
                name: "PeriodParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true
                );
        }

        /// <summary>
        /// Down drops exactly the columns Up added, so any data written to them is discarded on
        /// rollback.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ErpStatus",
                table: "Overtimes"
                );

            migrationBuilder.DropColumn(
                name: "Length",
                table: "HrComponentDictionaryValue"
                );

            migrationBuilder.DropColumn(
                name: "Deadline",
                table: "CompanyOvertimeConfigurations"
                );

            migrationBuilder.DropColumn(
                name: "LastBalanceId",
                table: "CompanyOvertimeConfigurations"
                );

            migrationBuilder.DropColumn(
                name: "LastBalanceParentId",
                table: "CompanyOvertimeConfigurations"
                );

            migrationBuilder.DropColumn(
                name: "PeriodId",
                table: "CompanyOvertimeConfigurations"
                );

            migrationBuilder.DropColumn(
                name: "PeriodParentId",
                table: "CompanyOvertimeConfigurations"
                );
        }
    }
}
