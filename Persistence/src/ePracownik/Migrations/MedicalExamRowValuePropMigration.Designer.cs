using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251105083208_MedicalExamRowValuePropMigration")]
    public partial class MedicalExamRowValuePropMigration : Migration
    {
    }
}
