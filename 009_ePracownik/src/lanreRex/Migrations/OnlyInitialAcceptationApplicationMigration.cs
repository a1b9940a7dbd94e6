using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace lanreRex.Migrations
{
    /// <inheritdoc />
    public partial class OnlyInitialAcceptationApplicationMigration : Migration
    {
    }
}
