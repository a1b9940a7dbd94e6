using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class ApplicationR2RemoteWorkMigration : Migration
    {
    }
}
