using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations;

/// <inheritdoc />
public partial class CrossAllowedApplicationGroupsMigration : Migration
{
}
