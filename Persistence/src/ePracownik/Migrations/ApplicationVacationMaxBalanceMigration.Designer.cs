using Microsoft.EntityFrameworkCore.Migrations;

#region

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#endregion

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20230822093258_ApplicationVacationMaxBalanceMigration")]
    public partial class ApplicationVacationMaxBalanceMigration : Migration
    {
    }
}
