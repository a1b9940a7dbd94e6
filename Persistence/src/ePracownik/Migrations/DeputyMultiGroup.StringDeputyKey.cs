/*
 * Moves deputy group membership from a single GroupId column on ApplicationUserDeputy and
 * UserApplications into two link tables, so a deputy row or an application can belong to several
 * groups. Up rekeys ApplicationUserDeputy on a text Id alone and creates the link tables. It
 * copies every non-null GroupId into them, and only then drops the old foreign keys and columns.
 * Down restores the GroupId columns and the two-column key, keeps one group per row, deletes rows
 * with no group, drops the link tables and re-adds cascading foreign keys to Groups.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20260613102829_DeputyMultiGroup")]
public partial class DeputyMultiGroup : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Down rebuilds this key on Id and GroupId, so it must go first: SQL Server will not alter
        // a key column's type and keeps key columns non-null.
        migrationBuilder.DropPrimaryKey(
            name: "PK_ApplicationUserDeputy",
            table: "ApplicationUserDeputy");

        // GroupId stays until its values are copied below, and the copy skips null values.
        migrationBuilder.AlterColumn<int>(
            name: "GroupId",
            table: "ApplicationUserDeputy",
            type: "int",
            nullable: true,
            oldClrType: typeof(int),
            oldType: "int");

        // Id becomes nvarchar(450), the same type as the link table's ApplicationUserDeputyId, so
        // the foreign key between them can match.
        migrationBuilder.AlterColumn<Guid>(
            name: "Id",
            table: "ApplicationUserDeputy",
            type: "nvarchar(450)",
            nullable: false,
            oldClrType: typeof(Guid),
            oldType: "uniqueidentifier");

        // The new key is Id alone, so this step fails if any Id still appears in more than one
        // row, as the old two-column key allowed.
        migrationBuilder.AddPrimaryKey(
            name: "PK_ApplicationUserDeputy",
            table: "ApplicationUserDeputy",
            column: "Id");

        // Each row links one deputy row to one group, and the composite key stops the same pair
        // being stored twice. Deleting a deputy row removes its links, while NoAction makes a
        // group with links undeletable.
        migrationBuilder.CreateTable(
            name: "ApplicationUserDeputyGroups",
            columns: table => new
            {
                ApplicationUserDeputyId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                GroupId = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_ApplicationUserDeputyGroups", x => new { x.ApplicationUserDeputyId, x.GroupId });
                table.ForeignKey(
                    name: "FK_ApplicationUserDeputyGroups_ApplicationUserDeputy_ApplicationUserDeputyId",
                    column: x => x.ApplicationUserDeputyId,
                    principalTable: "ApplicationUserDeputy",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_ApplicationUserDeputyGroups_Groups_GroupId",
                    column: x => x.GroupId,
                    principalTable: "Groups",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.NoAction);
            });

        // Same shape for applications: deleting an application removes its links, and a linked
        // group cannot be deleted.
        migrationBuilder.CreateTable(
            name: "UserApplicationDeputyGroups",
            columns: table => new
            {
                UserApplicationId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                GroupId = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_UserApplicationDeputyGroups", x => new { x.UserApplicationId, x.GroupId });
                table.ForeignKey(
                    name: "FK_UserApplicationDeputyGroups_Groups_GroupId",
                    column: x => x.GroupId,
                    principalTable: "Groups",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.NoAction);
                table.ForeignKey(
                    name: "FK_UserApplicationDeputyGroups_UserApplications_UserApplicationId",
                    column: x => x.UserApplicationId,
                    principalTable: "UserApplications",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // These copies run while the old columns still exist; each source row yields at most one
        // link row, so a deputy with group 5 gets the single pair (Id, 5).
        migrationBuilder.Sql(@"
            INSERT INTO ApplicationUserDeputyGroups (ApplicationUserDeputyId, GroupId)
            SELECT Id, GroupId FROM ApplicationUserDeputy WHERE GroupId IS NOT NULL
            ");

        migrationBuilder.Sql(@"
            INSERT INTO UserApplicationDeputyGroups (UserApplicationId, GroupId)
            SELECT Id, GroupId FROM UserApplications WHERE GroupId IS NOT NULL
            ");

        // The old foreign keys may carry any name, so the name is read from the system catalog by
        // table and column and spliced into dynamic SQL, since ALTER TABLE takes no variable for a
        // constraint name. SQL Server will not drop a column a foreign key still uses, so this
        // precedes the DropColumn calls.
        migrationBuilder.Sql(@"
            IF EXISTS (SELECT 1 FROM sys.foreign_keys WHERE parent_object_id = OBJECT_ID('ApplicationUserDeputy') AND referenced_object_id = OBJECT_ID('Groups'))
            BEGIN
                DECLARE
                    @UD_GroupId_FK NVARCHAR(128);

                SELECT
                    @UD_GroupId_FK = fk.name
                FROM
                    sys.foreign_keys AS fk
                    INNER JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id
                    INNER JOIN sys.columns c ON c.object_id = fkc.parent_object_id
                    AND c.column_id = fkc.parent_column_id
                WHERE fk.parent_object_id = OBJECT_ID('ApplicationUserDeputy') AND c.name = 'GroupId'

                EXEC ('ALTER TABLE ApplicationUserDeputy DROP CONSTRAINT [' + @UD_GroupId_FK + ']');
            END


            IF EXISTS (SELECT 1 FROM sys.foreign_keys WHERE parent_object_id = OBJECT_ID('UserApplications') AND referenced_object_id = OBJECT_ID('Groups'))
            BEGIN
                DECLARE
                    @UA_GroupId_FK NVARCHAR(128);

                SELECT
                    @UA_GroupId_FK = fk.name
                FROM
                    sys.foreign_keys AS fk
                    INNER JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id
                    INNER JOIN sys.columns c ON c.object_id = fkc.parent_object_id
                    AND c.column_id = fkc.parent_column_id
                WHERE fk.parent_object_id = OBJECT_ID('UserApplications') AND c.name = 'GroupId'

                EXEC ('ALTER TABLE UserApplications DROP CONSTRAINT [' + @UA_GroupId_FK + ']');
            END
");

        // After the copy above, group data lives only in the link tables.
        migrationBuilder.DropColumn(
            name: "GroupId",
            table: "UserApplications");

        migrationBuilder.DropColumn(
            name: "GroupId",
            table: "ApplicationUserDeputy");

        // The link tables' keys lead with the deputy or application id, so these indexes serve
        // lookups by group and foreign key checks when a Groups row is deleted.
        migrationBuilder.CreateIndex(
            name: "IX_ApplicationUserDeputyGroups_GroupId",
            table: "ApplicationUserDeputyGroups",
            column: "GroupId");

        migrationBuilder.CreateIndex(
            name: "IX_UserApplicationDeputyGroups_GroupId",
            table: "UserApplicationDeputyGroups",
            column: "GroupId");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The link tables are read further down, so only the link that points at the key being
        // dropped goes here; the tables themselves are dropped after their data is copied back.
        migrationBuilder.DropForeignKey(
            name: "FK_ApplicationUserDeputyGroups_ApplicationUserDeputy_ApplicationUserDeputyId",
            table: "ApplicationUserDeputyGroups");

        // Id cannot change type while it is part of the key.
        migrationBuilder.DropPrimaryKey(
            name: "PK_ApplicationUserDeputy",
            table: "ApplicationUserDeputy");

        // Converting nvarchar back to uniqueidentifier fails on any Id that is not a GUID string.
        migrationBuilder.AlterColumn<Guid>(
            name: "Id",
            table: "ApplicationUserDeputy",
            type: "uniqueidentifier",
            nullable: false,
            oldClrType: typeof(string),
            oldType: "nvarchar(450)");

        // Added non-null with 0 so the column can join the key below; real values come from the
        // update further down.
        migrationBuilder.AddColumn<int>(
            name: "GroupId",
            table: "UserApplications",
            type: "int",
            nullable: false,
            defaultValue: 0);

        migrationBuilder.AddColumn<int>(
            name: "GroupId",
            table: "ApplicationUserDeputy",
            type: "int",
            nullable: false,
            defaultValue: 0);

        // Every row holds 0 here, so the two-column key is unique only because Id alone already
        // is.
        migrationBuilder.AddPrimaryKey(
            name: "PK_ApplicationUserDeputy",
            table: "ApplicationUserDeputy",
            columns: ["Id", "GroupId"]);

        migrationBuilder.CreateIndex(
            name: "IX_ApplicationUserDeputy_GroupId",
            table: "ApplicationUserDeputy",
            column: "GroupId");

        migrationBuilder.CreateIndex(
            name: "IX_UserApplications_GroupId",
            table: "UserApplications",
            column: "GroupId");

        // Each row keeps only its smallest linked group, so a deputy linked to groups 7 and 3 gets
        // 3 and the link to 7 is lost. Rows with no links still hold the default 0 and are
        // deleted, so every remaining GroupId came from a link row whose foreign key required a
        // matching Groups row, which lets the constraints below be added.
        migrationBuilder.Sql(@"
            UPDATE ApplicationUserDeputy
            SET GroupId = (SELECT MIN(GroupId) FROM ApplicationUserDeputyGroups WHERE ApplicationUserDeputyId = ApplicationUserDeputy.Id)
            WHERE Id IN (SELECT ApplicationUserDeputyId FROM ApplicationUserDeputyGroups)

            DELETE FROM ApplicationUserDeputy
            WHERE Id NOT IN (SELECT ApplicationUserDeputyId FROM ApplicationUserDeputyGroups)

            UPDATE UserApplications  
            SET GroupId = (SELECT MIN(GroupId) FROM UserApplicationDeputyGroups WHERE UserApplicationId = UserApplications.Id)
            WHERE Id IN (SELECT UserApplicationId FROM UserApplicationDeputyGroups)

            DELETE FROM UserApplications 
            WHERE Id NOT IN (SELECT UserApplicationId FROM UserApplicationDeputyGroups)
        ");

        // Dropped only after the update above has read them.
        migrationBuilder.DropTable(
            name: "ApplicationUserDeputyGroups");

        migrationBuilder.DropTable(
            name: "UserApplicationDeputyGroups");

        // Each constraint is added only if the table has no foreign key to Groups yet. Unlike the
        // link tables it cascades, so deleting a group deletes its deputy rows and applications.
        migrationBuilder.Sql(@"
            IF NOT EXISTS (
                SELECT 1 FROM sys.foreign_keys 
                WHERE parent_object_id = OBJECT_ID('ApplicationUserDeputy') 
                AND referenced_object_id = OBJECT_ID('Groups')
            )
            BEGIN
                ALTER TABLE ApplicationUserDeputy 
                ADD CONSTRAINT FK_ApplicationUserDeputy_Groups_GroupId 
                FOREIGN KEY (GroupId) REFERENCES Groups(Id) ON DELETE CASCADE
            END

            IF NOT EXISTS (
                SELECT 1 FROM sys.foreign_keys 
                WHERE parent_object_id = OBJECT_ID('UserApplications') 
                AND referenced_object_id = OBJECT_ID('Groups')
            )
            BEGIN
                ALTER TABLE UserApplications 
                ADD CONSTRAINT FK_UserApplications_Groups_GroupId 
                FOREIGN KEY (GroupId) REFERENCES Groups(Id) ON DELETE CASCADE
            END
        ");
    }
}
