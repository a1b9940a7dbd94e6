using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    public partial class IncreaseScheduleDescription : Migration
    {
    }
}
