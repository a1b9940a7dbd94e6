namespace ePracownik.Migrations {
    public partial class WorkTimeScheduleConfigurationDefaultValueMigration : Microsoft.EntityFrameworkCore.Migrations.Migration {
    }
}
