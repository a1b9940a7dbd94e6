/*
 * EF Core migration that turns each DelegationTripWorkTime row's single date into a date range. Up
 * renames Date to StartDate, adds a required EndDate, and fills it from StartDate. Down drops
 * EndDate, discarding any end dates, and restores the Date name.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240704110103_DelegationWorkTimeTurnOfDaysMigration")]
    public partial class DelegationWorkTimeTurnOfDaysMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming keeps the existing values; dropping and re-adding the column would lose
            // them.
            migrationBuilder.RenameColumn(
                name: "Date",
                table: "DelegationTripWorkTime",
                newName: "StartDate");
            
            // A non-null column needs a default for rows that already exist, so they briefly hold
            // year 1.
            migrationBuilder.AddColumn<DateTime>(
                name: "EndDate",
                table: "DelegationTripWorkTime",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Must run after AddColumn, and replaces that default, so every existing row becomes a
            // one-day range.
            migrationBuilder.Sql("UPDATE DelegationTripWorkTime SET EndDate = StartDate");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "EndDate",
                table: "DelegationTripWorkTime");

            migrationBuilder.RenameColumn(
                name: "StartDate",
                table: "DelegationTripWorkTime",
                newName: "Date");
        }
    }
}
