#nullable disable

namespace ePracownik.Migrations
{
    public partial class DisablePeriodicOccurrencesMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
