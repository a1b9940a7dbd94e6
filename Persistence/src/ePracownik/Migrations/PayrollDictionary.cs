/*
 * An EF Core migration that replaces the text columns PayrollName and PeriodName on PayrollValues
 * with integer references into a new PayrollValueDictionaries lookup table. Up clears
 * PayrollValues, swaps the columns, creates the table and then adds an index and a restricting
 * foreign key for each reference column. Down undoes these steps in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200625130441_PayrollDictionary")]
    public partial class PayrollDictionary : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every existing payroll value is deleted first. Otherwise those rows would keep 0 in
            // both new columns, and the foreign keys added below would fail because this migration
            // inserts no dictionary row. The old name texts are lost rather than converted.
            migrationBuilder.Sql(
                @"DELETE FROM [dbo].[PayrollValues]");

            migrationBuilder.DropColumn(
                name: "PayrollName",
                table: "PayrollValues");

            migrationBuilder.DropColumn(
                name: "PeriodName",
                table: "PayrollValues");

            // The default of 0 only satisfies NOT NULL while the column is added. Rows inserted
            // later must carry an Id that exists in PayrollValueDictionaries.
            migrationBuilder.AddColumn<int>(
                name: "PayrollNameDictionaryId",
                table: "PayrollValues",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "PeriodNameDictionaryId",
                table: "PayrollValues",
                nullable: false,
                defaultValue: 0);

            // SQL Server assigns Id as an identity value. Name may be null, so a dictionary entry
            // can exist without text.
            migrationBuilder.CreateTable(
                name: "PayrollValueDictionaries",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    Name = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PayrollValueDictionaries", x => x.Id);
                });

            // Each reference column gets its own index, covering lookups and joins on that column.
            migrationBuilder.CreateIndex(
                name: "IX_PayrollValues_PayrollNameDictionaryId",
                table: "PayrollValues",
                column: "PayrollNameDictionaryId");

            migrationBuilder.CreateIndex(
                name: "IX_PayrollValues_PeriodNameDictionaryId",
                table: "PayrollValues",
                column: "PeriodNameDictionaryId");

            // Both foreign keys point at the same dictionary table. With Restrict, an entry cannot
            // be deleted while any payroll value uses it as either its payroll name or its period
            // name.
            migrationBuilder.AddForeignKey(
                name: "FK_PayrollValues_PayrollValueDictionaries_PayrollNameDictionaryId",
                table: "PayrollValues",
                column: "PayrollNameDictionaryId",
                principalTable: "PayrollValueDictionaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_PayrollValues_PayrollValueDictionaries_PeriodNameDictionaryId",
                table: "PayrollValues",
                column: "PeriodNameDictionaryId",
                principalTable: "PayrollValueDictionaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys are dropped first, because SQL Server will not drop a table that is
            // still referenced.
            migrationBuilder.DropForeignKey(
                name: "FK_PayrollValues_PayrollValueDictionaries_PayrollNameDictionaryId",
                table: "PayrollValues");

            migrationBuilder.DropForeignKey(
                name: "FK_PayrollValues_PayrollValueDictionaries_PeriodNameDictionaryId",
                table: "PayrollValues");

            migrationBuilder.DropTable(
                name: "PayrollValueDictionaries");

            migrationBuilder.DropIndex(
                name: "IX_PayrollValues_PayrollNameDictionaryId",
                table: "PayrollValues");

            migrationBuilder.DropIndex(
                name: "IX_PayrollValues_PeriodNameDictionaryId",
                table: "PayrollValues");

            migrationBuilder.DropColumn(
                name: "PayrollNameDictionaryId",
                table: "PayrollValues");

            migrationBuilder.DropColumn(
                name: "PeriodNameDictionaryId",
                table: "PayrollValues");

            // The restored string columns are nullable and hold null for any existing rows. Rows
            // and names deleted by Up are not brought back.
            migrationBuilder.AddColumn<string>(
                name: "PayrollName",
                table: "PayrollValues",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PeriodName",
                table: "PayrollValues",
                nullable: true);
        }
    }
}
