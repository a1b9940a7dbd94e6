/*
 * An Entity Framework Core migration for AppDbContext that adds an optional StartDate date column
 * to the company overtime configuration table when applied, and removes it when rolled back.
 */
using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210426144906_OvertimeStartDate")]
    public partial class OvertimeStartDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in the table get null and need no default value.
            migrationBuilder.AddColumn<DateTime>(
                name: "StartDate",
                table: "CompanyOvertimeConfigurations",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any start dates stored since Up ran.
            migrationBuilder.DropColumn(
                name: "StartDate",
                table: "CompanyOvertimeConfigurations");
        }
    }
}
