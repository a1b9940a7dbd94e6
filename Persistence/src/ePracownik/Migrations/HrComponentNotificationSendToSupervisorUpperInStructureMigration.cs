#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20230809121408_HrComponentNotificationSendToSupervisorUpperInStructureMigration")]
    public partial class HrComponentNotificationSendToSupervisorUpperInStructureMigration : Migration
    {
    }
}
