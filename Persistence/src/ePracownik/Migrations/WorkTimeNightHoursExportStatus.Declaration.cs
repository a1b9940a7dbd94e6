#nullable disable

namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    public partial class WorkTimeNightHoursExportStatus : Microsoft.EntityFrameworkCore.Migrations.Migration {}
}
