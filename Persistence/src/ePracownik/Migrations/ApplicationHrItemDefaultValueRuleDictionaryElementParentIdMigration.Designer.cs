using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230414093324_ApplicationHrItemDefaultValueRuleDictionaryElementParentIdMigration")]
    public partial class ApplicationHrItemDefaultValueRuleDictionaryElementParentIdMigration : Migration {
    }
}
