/*
 * Adds a non-nullable boolean flag column, IsAdditionalWorkFreeDay, to the
 * UserApplicationOvertimeBalances table, and removes it again when the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260302140641_UserApplicationOvertimeBalanceAdditionalWorkFreeDayMigration")]
    public partial class UserApplicationOvertimeBalanceAdditionalWorkFreeDayMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false fills the column for rows that already exist, which a
            // non-nullable column needs.
            migrationBuilder.AddColumn<bool>(
                name: "IsAdditionalWorkFreeDay",
                table: "UserApplicationOvertimeBalances",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the column, so any flag values stored in it are lost.
            migrationBuilder.DropColumn(
                name: "IsAdditionalWorkFreeDay",
                table: "UserApplicationOvertimeBalances");
        }
    }
}
