/*
 * Declares an Entity Framework Core migration class with an empty public constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class CountryEntity : Migration
    {
        public CountryEntity()
        {
        }
    }
}
