/*
 * Declares an EF Core migration whose explicit parameterless constructor just calls the base
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class ApplicationPrintAccess : Migration
    {

        public ApplicationPrintAccess() : base()
        {
        }
    }
}
