/*
 * An Entity Framework Core migration that adds a required boolean RemoveDisabledUsersFromGroup
 * column to the Companies table, and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute(@"20210315130723_CompanyRemoveDisabledUsersFromGroup")]
    public partial class CompanyRemoveDisabledUsersFromGroup : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false lets existing company rows satisfy the non-null constraint.
            migrationBuilder.AddColumn<bool>(
                name: @"RemoveDisabledUsersFromGroup",
                table: @"Companies",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored value of this setting.
            migrationBuilder.DropColumn(
                name: @"RemoveDisabledUsersFromGroup",
                table: @"Companies");
        }
    }
}
