/*
 * Lets the Date column of the WorkTimes table hold no value, and Down makes it required again.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200831083322_WorkTimeDateNullable")]
    public partial class WorkTimeDateNullable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only nullability changes: oldClrType says the column was already DateTime, so its
            // type stays the same.
            migrationBuilder.AlterColumn<DateTime>(
                name: "Date",
                table: "WorkTimes",
                nullable: true,
                oldClrType: typeof(DateTime));
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // oldNullable true describes the state Up leaves, from which the column becomes
            // required again.
            migrationBuilder.AlterColumn<DateTime>(
                name: "Date",
                table: "WorkTimes",
                nullable: false,
                oldClrType: typeof(DateTime),
                oldNullable: true);
        }
    }
}
