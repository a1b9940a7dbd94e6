using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210412173946_TypeOfBillingPeriodOvertime")]
    public partial class TypeOfBillingPeriodOvertime : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "PeriodParentId",
                table: "CompanyOvertimeConfigurations",
                newName: "TypeOfBillingPeriodParentId");

            migrationBuilder.RenameColumn(
                name: "PeriodId",
                table: "CompanyOvertimeConfigurations",
                newName: "TypeOfBillingPeriodElementId");

            migrationBuilder.AddColumn<int>(
                name: "FirstBillingPeriodElementId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "FirstBillingPeriodParentId",
                table: "CompanyOvertimeConfigurations",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "FirstBillingPeriodElementId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.DropColumn(
                name: "FirstBillingPeriodParentId",
                table: "CompanyOvertimeConfigurations");

            migrationBuilder.RenameColumn(
                name: "TypeOfBillingPeriodParentId",
                table: "CompanyOvertimeConfigurations",
                newName: "PeriodParentId");

            migrationBuilder.RenameColumn(
                name: "TypeOfBillingPeriodElementId",
                table: "CompanyOvertimeConfigurations",
                newName: "PeriodId");
        }
    }
}
