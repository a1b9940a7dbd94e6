/*
 * Reverts the initial schema by dropping every table in a fixed sequence through the migration
 * builder. It is the partial class's rollback half, and Entity Framework Core runs it when this
 * migration is unapplied.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
	public partial class InitialMigr : Migration
	{

		/// <summary>
		/// Each DropTable call queues one drop operation, and the operations run in the order
		/// written. A table still referenced by a foreign key from a remaining table cannot be
		/// dropped, so a table must come after every table that points to it.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// The tables dropped first are not named by any later drop.
			migrationBuilder.DropTable(
				name: "AdditionalUserPermissions");

			migrationBuilder.DropTable(
				name: "ApplicationRoleApplicationUser");

			migrationBuilder.DropTable(
				name: "ApplicationRolePermission");

			migrationBuilder.DropTable(
				name: "ApplicationUserCompany");

			migrationBuilder.DropTable(
				name: "ApplicationUserGroup");

			migrationBuilder.DropTable(
				name: "AspNetRoleClaims");

			migrationBuilder.DropTable(
				name: "AspNetUserClaims");

			migrationBuilder.DropTable(
				name: "AspNetUserLogins");

			migrationBuilder.DropTable(
				name: "AspNetUserRoles");

			migrationBuilder.DropTable(
				name: "AspNetUserTokens");

			migrationBuilder.DropTable(
				name: "EDictionaries");

			migrationBuilder.DropTable(
				name: "HrComponentContactUser");

			migrationBuilder.DropTable(
				name: "Licenses");

			migrationBuilder.DropTable(
				name: "Logs");

			migrationBuilder.DropTable(
				name: "OrderedPermissions");

			migrationBuilder.DropTable(
				name: "PasswordConfigs");

			migrationBuilder.DropTable(
				name: "PasswordHistories");

			migrationBuilder.DropTable(
				name: "ResetPasswordTokens");

			migrationBuilder.DropTable(
				name: "Securities");

			migrationBuilder.DropTable(
				name: "UserCacheAvailableUser");

			migrationBuilder.DropTable(
				name: "UserCacheGroupUser");

			migrationBuilder.DropTable(
				name: "UserForeignIds");

			// From here on come tables that earlier ones may have referenced.
			migrationBuilder.DropTable(
				name: "ApplicationRoles");

			migrationBuilder.DropTable(
				name: "Groups");

			migrationBuilder.DropTable(
				name: "HrComponentContact");

			migrationBuilder.DropTable(
				name: "AspNetRoles");

			migrationBuilder.DropTable(
				name: "UserCacheGroup");

			migrationBuilder.DropTable(
				name: "HrComponents");

			migrationBuilder.DropTable(
				name: "UserCaches");

			migrationBuilder.DropTable(
				name: "Companies");

			// AspNetUsers is dropped last, once every other table is gone.
			migrationBuilder.DropTable(
				name: "AspNetUsers");
		}
	}
}
