/*
 * Declares an Entity Framework Core migration as a partial class with an empty parameterless
 * constructor.
 */
namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    public partial class OvertimeRefactor : Migration
    {
        public OvertimeRefactor()
        {
        }
    }
}
