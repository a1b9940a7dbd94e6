/*
 * Declares an Entity Framework Core migration, which its attributes tie to AppDbContext under a
 * migration id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20220608081136_GroupGuidForeignId")]
public partial class GroupGuidForeignId : Migration
{
    /// <summary>
    /// Empty; only the base Migration constructor runs.
    /// </summary>
    public GroupGuidForeignId()
    {
    }
}
