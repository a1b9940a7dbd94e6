/*
 * Renames two tables in the dbo schema so "Delegation" becomes "Additional" in their names, and
 * renames them back on rollback; the rows stay because the tables are renamed, not recreated.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201210111239_RenameDelegationAcceptanceRolePath")]
    public partial class RenameDelegationAcceptanceRolePath : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Arguments are old name, old schema, new name, new schema; both schemas are dbo, so
            // only the name changes.
            migrationBuilder.RenameTable(
                "ApplicationAcceptanceDelegationRolePath",
                "dbo",
                "ApplicationAcceptanceAdditionalRolePath",
                "dbo"
            );
            // The queue table's word order shifts as well: "DelegationAcceptance" becomes
            // "AdditionalAcceptance".
            migrationBuilder.RenameTable(
                "ApplicationDelegationAcceptanceRoleQueue",
                "dbo",
                "ApplicationAdditionalAcceptanceRoleQueue",
                "dbo"
            );
        }

        /// <summary>
        /// Undoes Up by giving both tables their previous names.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameTable(
                "ApplicationAcceptanceAdditionalRolePath",
                "dbo",
                "ApplicationAcceptanceDelegationRolePath",
                "dbo"
            );
            migrationBuilder.RenameTable(
                "ApplicationAdditionalAcceptanceRoleQueue",
                "dbo",
                "ApplicationDelegationAcceptanceRoleQueue",
                "dbo"
            );
        }
    }
}
