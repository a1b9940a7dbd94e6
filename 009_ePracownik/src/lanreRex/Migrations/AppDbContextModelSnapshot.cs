using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace lanreRex.Migrations
{
    internal partial class AppDbContextModelSnapshot : ModelSnapshot
    {
    }
}
