namespace ePracownik.Migrations {
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20260227135928_OutboxInboxBrokerEpMigration")]
    public partial class OutboxInboxBrokerEpMigration : Migration {
    }
}
