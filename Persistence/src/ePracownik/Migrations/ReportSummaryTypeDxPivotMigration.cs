namespace ePracownik.Migrations {
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20240112102926_ReportSummaryTypeDxPivotMigration")]
    public partial class ReportSummaryTypeDxPivotMigration : Migration { }
}
