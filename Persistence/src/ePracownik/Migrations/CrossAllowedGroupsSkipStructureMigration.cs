#pragma warning disable CS8981, IDE1006

namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;


/// <inheritdoc />
public partial class CrossAllowedGroupsSkipStructureMigration : Migration
{
}
