/*
 * An Entity Framework Core migration that replaces the three DateTime period columns on
 * PayrollValues with integer foreign keys into a new PayrollValuePeriodDictionaries table. Up
 * empties PayrollValues first, swaps the columns, then creates the dictionary table, one index per
 * new column and the foreign keys. Down removes these in reverse dependency order and re-adds the
 * DateTime columns. Down restores the schema only, so rows deleted by Up and their dates do not
 * come back.
 */
using System;

using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20200625174039_PayrollDictionaryPeriod")]
    public partial class PayrollDictionaryPeriod : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            // Every row is removed before the new columns get their default of 0. Any surviving
            // row would hold 0 in all three key columns, and the foreign keys added below would
            // then fail. No Id of 0 exists, since the identity column starts at SQL Server's
            // default seed of 1. The old dates are discarded rather than converted.
            migrationBuilder.Sql("DELETE FROM [dbo].[PayrollValues]");

            migrationBuilder.DropColumn(
                name: "BasePeriodDate",
                table: "PayrollValues");
            
            migrationBuilder.DropColumn(
                name: "TaxPeriodDate",
                table: "PayrollValues");
            
            migrationBuilder.DropColumn(
                name: "ZusPeriodDate",
                table: "PayrollValues");
            
            // The default of 0 only satisfies NOT NULL while the column is added to the emptied
            // table. Rows inserted later must carry an existing dictionary Id, or the foreign key
            // rejects them.
            migrationBuilder.AddColumn<int>(
                name: "BasePeriodDateId",
                table: "PayrollValues",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "TaxPeriodDateId",
                table: "PayrollValues",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ZusPeriodDateId",
                table: "PayrollValues",
                nullable: false,
                defaultValue: 0);
            
            // Each row holds one period date under an identity Id. Nothing here makes ValuePeriod
            // unique, so the same date can appear under several Ids.
            migrationBuilder.CreateTable(
                name: "PayrollValuePeriodDictionaries",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    ValuePeriod = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PayrollValuePeriodDictionaries", x => x.Id);
                });

            // One non-unique index per key column supports lookups and joins from PayrollValues to
            // the dictionary.
            migrationBuilder.CreateIndex(
                name: "IX_PayrollValues_BasePeriodDateId",
                table: "PayrollValues",
                column: "BasePeriodDateId");

            migrationBuilder.CreateIndex(
                name: "IX_PayrollValues_TaxPeriodDateId",
                table: "PayrollValues",
                column: "TaxPeriodDateId");

            migrationBuilder.CreateIndex(
                name: "IX_PayrollValues_ZusPeriodDateId",
                table: "PayrollValues",
                column: "ZusPeriodDateId");

            // All three columns point at the same dictionary table. With Restrict, a dictionary
            // row cannot be deleted while any payroll value still uses it as its base, tax or ZUS
            // period.
            migrationBuilder.AddForeignKey(
                name: "FK_PayrollValues_PayrollValuePeriodDictionaries_BasePeriodDateId",
                table: "PayrollValues",
                column: "BasePeriodDateId",
                principalTable: "PayrollValuePeriodDictionaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_PayrollValues_PayrollValuePeriodDictionaries_TaxPeriodDateId",
                table: "PayrollValues",
                column: "TaxPeriodDateId",
                principalTable: "PayrollValuePeriodDictionaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_PayrollValues_PayrollValuePeriodDictionaries_ZusPeriodDateId",
                table: "PayrollValues",
                column: "ZusPeriodDateId",
                principalTable: "PayrollValuePeriodDictionaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <summary>
        /// Foreign keys are dropped first because the dictionary table cannot be dropped while
        /// constraints still reference it. Indexes are dropped before their columns for the same
        /// reason.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_PayrollValues_PayrollValuePeriodDictionaries_BasePeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropForeignKey(
                name: "FK_PayrollValues_PayrollValuePeriodDictionaries_TaxPeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropForeignKey(
                name: "FK_PayrollValues_PayrollValuePeriodDictionaries_ZusPeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropTable(
                name: "PayrollValuePeriodDictionaries");

            migrationBuilder.DropIndex(
                name: "IX_PayrollValues_BasePeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropIndex(
                name: "IX_PayrollValues_TaxPeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropIndex(
                name: "IX_PayrollValues_ZusPeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropColumn(
                name: "BasePeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropColumn(
                name: "TaxPeriodDateId",
                table: "PayrollValues");

            migrationBuilder.DropColumn(
                name: "ZusPeriodDateId",
                table: "PayrollValues");

            // Restored rows get new DateTime(1, 1, 1), which equals DateTime.MinValue, in all
            // three date columns. The dictionary dates are gone by this point, so nothing else is
            // available to fill them.
            migrationBuilder.AddColumn<DateTime>(
                name: "BasePeriodDate",
                table: "PayrollValues",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            
            migrationBuilder.AddColumn<DateTime>(
                name: "TaxPeriodDate",
                table: "PayrollValues",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            
            migrationBuilder.AddColumn<DateTime>(
                name: "ZusPeriodDate",
                table: "PayrollValues",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
        }
    }
}
