namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;

public partial class UserApplicationOvertimeBalanceAdditionalWorkFreeDayMigration : Migration
{
}
