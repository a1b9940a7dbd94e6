/*
 * Entity Framework Core migration for AppDbContext that reshapes the Companies table. Up removes
 * the StanowiskoLastSync column and adds four nullable int columns, a norm id and a parent id for
 * both the daily norm and the work norm. Down undoes the same steps.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200924160241_CompanyWorkNorm")]
    public partial class CompanyWorkNorm : Migration
    {
        /// <summary>
        /// All four new columns are nullable, so existing Companies rows simply get null and no
        /// default value is needed.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping this column discards every stored value in it, and Down cannot bring those
            // values back.
            migrationBuilder.DropColumn(
                name: "StanowiskoLastSync",
                table: "Companies");

            migrationBuilder.AddColumn<int>(
                name: "DailyNormId",
                table: "Companies",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DailyNormParentId",
                table: "Companies",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkNormId",
                table: "Companies",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkNormParentId",
                table: "Companies",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DailyNormId",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "DailyNormParentId",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "WorkNormId",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "WorkNormParentId",
                table: "Companies");

            // Down re-creates the column as a nullable DateTime, so existing rows come back with
            // null in it.
            migrationBuilder.AddColumn<System.DateTime>(
                name: "StanowiskoLastSync",
                table: "Companies",
                nullable: true);
        }
    }
}
