/*
 * An Entity Framework Core migration that renames the Overtimes column Day to Date and renames its
 * composite index with it. Down undoes both renames so the schema can be rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210311124948_RenameDayColumn")]
    public partial class RenameDayColumn : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "Day",
                table: "Overtimes",
                newName: "Date");

            // The index name includes the column name, so renaming it keeps it in line with EF
            // Core's IX_Table_Columns convention for the new column.
            migrationBuilder.RenameIndex(
                name: "IX_Overtimes_Day_UserId_CompanyId",
                table: "Overtimes",
                newName: "IX_Overtimes_Date_UserId_CompanyId");
        }

        /// <summary>
        /// Reverses each rename from Up, restoring the old column and index names.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "Date",
                table: "Overtimes",
                newName: "Day");

            migrationBuilder.RenameIndex(
                name: "IX_Overtimes_Date_UserId_CompanyId",
                table: "Overtimes",
                newName: "IX_Overtimes_Day_UserId_CompanyId");
        }
    }
}
