/*
 * EF Core migration that adds a nullable SystemCreatedDate column to PatternPeriodApplicationUser
 * in Up and removes it in Down; the attributes bind it to AppDbContext and order it by its
 * timestamped id.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20200821102522_PatternPeriodSystemCreatedDate")]
    public partial class PatternPeriodSystemCreatedDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable lets existing rows take NULL without a default value.
            migrationBuilder.AddColumn<DateTime>(
                name: "SystemCreatedDate",
                table: "PatternPeriodApplicationUser",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any dates stored in it.
            migrationBuilder.DropColumn(
                name: "SystemCreatedDate",
                table: "PatternPeriodApplicationUser");
        }
    }
}
