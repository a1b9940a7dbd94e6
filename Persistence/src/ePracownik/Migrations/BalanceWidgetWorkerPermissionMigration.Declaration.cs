using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class BalanceWidgetWorkerPermissionMigration : Migration
    {
        
    }
#pragma warning restore CA1861
}
