/*
 * Declares an EF Core migration tied to AppDbContext, whose Migration attribute id places it in
 * order among that context's migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

/// <summary>
/// The user application hr attachment
/// </summary>
[DbContext(typeof(AppDbContext))]
[Migration("20221122191734_UserApplicationHrAttachment")]
public partial class UserApplicationHrAttachment : Migration
{
    #region Constructors

    /// <summary>
    /// Parameterless constructor, so EF Core can create the migration when applying it.
    /// </summary>
    public UserApplicationHrAttachment()
    {
    }

    #endregion Constructors
}
