/*
 * Adds per-field visibility settings to the Resources table and can remove them again. Up adds,
 * for nine resource fields, a nullable int column that references ApplicationRoles.Id. It also
 * adds ten non-nullable bit flags that pair a field with the owner, then gives each role column an
 * index and a foreign key. Down undoes this in reverse dependency order: foreign keys first, then
 * indexes, then all nineteen columns. The two methods must stay mirror images, so any column,
 * index or key added in one needs its counterpart, under the identical name, in the other.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20241203124736_ResourcePredefinedShowRestrictionsMigration")]
public partial class ResourcePredefinedShowRestrictionsMigration : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so rows already in the table need no value and receive NULL. Because every
        // existing row starts as NULL, the foreign key created later in Up cannot fail on old
        // data. After that, any non-null value must match an ApplicationRoles.Id.
        migrationBuilder.AddColumn<int>(
            name: "AmortizationMethodPermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        // The int type has to match the type of ApplicationRoles.Id, since SQL Server creates a
        // foreign key only between columns of the same type.
        migrationBuilder.AddColumn<int>(
            name: "AnnualAmortizationRatePermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "EstimatedEndOfUsePermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "InitialValuePermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "NetBookValuePermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "PurchaseDatePermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "PurchaseDocumentPermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        // A non-nullable column needs a value for every existing row. defaultValue: false fills
        // them with 0, so after the upgrade each existing resource has this flag off until it is
        // set.
        migrationBuilder.AddColumn<bool>(
            name: "ShowAmortizationMethodToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "ShowAnnualAmortizationRateToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "ShowEstimatedEndOfUseToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "ShowInitialValueToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "ShowNetBookValueToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "ShowPurchaseDateToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "ShowPurchaseDocumentToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        // The flags continue through Supplier, TechnicalCondition and WithdrawalReason. The
        // Supplier and TechnicalCondition role columns are added after all the flags, so the role
        // columns are split around them.
        migrationBuilder.AddColumn<bool>(
            name: "ShowSupplierToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "ShowTechnicalConditionToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        // WithdrawalReason gets an owner flag but no PermittedRoleId column, index or foreign key
        // in this migration, which is why there are ten flags against nine role columns.
        migrationBuilder.AddColumn<bool>(
            name: "ShowWithdrawalReasonToOwner",
            table: "Resources",
            type: "bit",
            nullable: false,
            defaultValue: false);

        // The last two role columns are added before any CreateIndex call, so all nine exist by
        // the time their indexes and keys are built.
        migrationBuilder.AddColumn<int>(
            name: "SupplierPermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "TechnicalConditionPermittedRoleId",
            table: "Resources",
            type: "int",
            nullable: true);

        // Each role column gets its own non-unique index, because many resources can share one
        // role. The index lets SQL Server find the referencing rows without a full table scan,
        // both for lookups by role and for the check it runs when an ApplicationRoles row is
        // deleted.
        migrationBuilder.CreateIndex(
            name: "IX_Resources_AmortizationMethodPermittedRoleId",
            table: "Resources",
            column: "AmortizationMethodPermittedRoleId");

        // Index names follow IX_<table>_<column>. Down drops them by these exact strings, so
        // renaming one here requires the same change there.
        migrationBuilder.CreateIndex(
            name: "IX_Resources_AnnualAmortizationRatePermittedRoleId",
            table: "Resources",
            column: "AnnualAmortizationRatePermittedRoleId");

        migrationBuilder.CreateIndex(
            name: "IX_Resources_EstimatedEndOfUsePermittedRoleId",
            table: "Resources",
            column: "EstimatedEndOfUsePermittedRoleId");

        migrationBuilder.CreateIndex(
            name: "IX_Resources_InitialValuePermittedRoleId",
            table: "Resources",
            column: "InitialValuePermittedRoleId");

        migrationBuilder.CreateIndex(
            name: "IX_Resources_NetBookValuePermittedRoleId",
            table: "Resources",
            column: "NetBookValuePermittedRoleId");

        migrationBuilder.CreateIndex(
            name: "IX_Resources_PurchaseDatePermittedRoleId",
            table: "Resources",
            column: "PurchaseDatePermittedRoleId");

        migrationBuilder.CreateIndex(
            name: "IX_Resources_PurchaseDocumentPermittedRoleId",
            table: "Resources",
            column: "PurchaseDocumentPermittedRoleId");

        migrationBuilder.CreateIndex(
            name: "IX_Resources_SupplierPermittedRoleId",
            table: "Resources",
            column: "SupplierPermittedRoleId");

        // This is the last of the nine indexes, one per PermittedRoleId column. The bit flags get
        // none.
        migrationBuilder.CreateIndex(
            name: "IX_Resources_TechnicalConditionPermittedRoleId",
            table: "Resources",
            column: "TechnicalConditionPermittedRoleId");

        // With NoAction, SQL Server rejects deleting or re-keying an ApplicationRoles row that a
        // resource still references through this column, so the role must be cleared from those
        // resources first. With nine keys from Resources to the same principal table, cascade or
        // set-null actions would form multiple cascade paths, which SQL Server refuses to create.
        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_AmortizationMethodPermittedRoleId",
            table: "Resources",
            column: "AmortizationMethodPermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        // This uses the same principal, column and NoAction rule as the key above. Only the
        // dependent column differs.
        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_AnnualAmortizationRatePermittedRoleId",
            table: "Resources",
            column: "AnnualAmortizationRatePermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_EstimatedEndOfUsePermittedRoleId",
            table: "Resources",
            column: "EstimatedEndOfUsePermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_InitialValuePermittedRoleId",
            table: "Resources",
            column: "InitialValuePermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_NetBookValuePermittedRoleId",
            table: "Resources",
            column: "NetBookValuePermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_PurchaseDatePermittedRoleId",
            table: "Resources",
            column: "PurchaseDatePermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_PurchaseDocumentPermittedRoleId",
            table: "Resources",
            column: "PurchaseDocumentPermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_SupplierPermittedRoleId",
            table: "Resources",
            column: "SupplierPermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);

        // Key names follow FK_<table>_<principal>_<column>, and Down removes each key by that
        // name. A mismatch would make DropForeignKey fail at downgrade time.
        migrationBuilder.AddForeignKey(
            name: "FK_Resources_ApplicationRoles_TechnicalConditionPermittedRoleId",
            table: "Resources",
            column: "TechnicalConditionPermittedRoleId",
            principalTable: "ApplicationRoles",
            principalColumn: "Id",
            onDelete: ReferentialAction.NoAction);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Foreign keys are dropped first because SQL Server will not drop an index or column while
        // a constraint still depends on it. The order key, index, column must be kept.
        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_AmortizationMethodPermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_AnnualAmortizationRatePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_EstimatedEndOfUsePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_InitialValuePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_NetBookValuePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_PurchaseDatePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_PurchaseDocumentPermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_SupplierPermittedRoleId",
            table: "Resources");

        migrationBuilder.DropForeignKey(
            name: "FK_Resources_ApplicationRoles_TechnicalConditionPermittedRoleId",
            table: "Resources");

        // Indexes go next, still before their columns, because SQL Server will not drop a column
        // that an index covers. The names must match those given to CreateIndex in Up.
        migrationBuilder.DropIndex(
            name: "IX_Resources_AmortizationMethodPermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_AnnualAmortizationRatePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_EstimatedEndOfUsePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_InitialValuePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_NetBookValuePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_PurchaseDatePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_PurchaseDocumentPermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_SupplierPermittedRoleId",
            table: "Resources");

        migrationBuilder.DropIndex(
            name: "IX_Resources_TechnicalConditionPermittedRoleId",
            table: "Resources");

        // With keys and indexes gone, the columns can be dropped. Any role ids stored in them are
        // lost, so running Down and then Up leaves every role column NULL again.
        migrationBuilder.DropColumn(
            name: "AmortizationMethodPermittedRoleId",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "AnnualAmortizationRatePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "EstimatedEndOfUsePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "InitialValuePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "NetBookValuePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "PurchaseDatePermittedRoleId",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "PurchaseDocumentPermittedRoleId",
            table: "Resources");

        // The flag columns carry default constraints created from defaultValue. EF Core's SQL
        // Server provider drops such a default before it drops the column, so no explicit step
        // appears here.
        migrationBuilder.DropColumn(
            name: "ShowAmortizationMethodToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowAnnualAmortizationRateToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowEstimatedEndOfUseToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowInitialValueToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowNetBookValueToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowPurchaseDateToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowPurchaseDocumentToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowSupplierToOwner",
            table: "Resources");

        migrationBuilder.DropColumn(
            name: "ShowTechnicalConditionToOwner",
            table: "Resources");

        // WithdrawalReason's flag is dropped like the others, though it has no role column to go
        // with it. After this call, all ten flags are gone and any values set since Up are lost.
        migrationBuilder.DropColumn(
            name: "ShowWithdrawalReasonToOwner",
            table: "Resources");

        // The two role columns added last in Up are dropped last here. Their keys and indexes were
        // already removed above, which is what makes these drops succeed.
        migrationBuilder.DropColumn(
            name: "SupplierPermittedRoleId",
            table: "Resources");

        // This is the last of the nineteen columns. After it, Resources has the same shape as
        // before Up ran.
        migrationBuilder.DropColumn(
            name: "TechnicalConditionPermittedRoleId",
            table: "Resources");
    }
}
