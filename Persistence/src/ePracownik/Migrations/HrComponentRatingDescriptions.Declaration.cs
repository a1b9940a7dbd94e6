#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class HrComponentRatingDescriptions : Migration
    {
    }
}
