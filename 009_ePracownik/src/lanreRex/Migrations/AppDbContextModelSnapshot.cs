using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace ePracownik.Migrations
{
    internal partial class AppDbContextModelSnapshot : ModelSnapshot
    {
    }
}
