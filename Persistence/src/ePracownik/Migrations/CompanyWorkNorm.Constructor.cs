/*
 * Gives the partial EF Core migration class CompanyWorkNorm an empty public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class CompanyWorkNorm : Migration
    {
        public CompanyWorkNorm()
        {

        }
    }
}
