using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Data.SqlClient;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class R2ElementsStartDateErrorFixMigration : Migration
    {
    }
}
