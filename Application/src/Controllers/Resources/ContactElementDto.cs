/*
 * Carries one contact element with its order and optional ERP and user application ids.
 */
namespace Application.Controllers.Resources
{
    public class ContactElementDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int ElementId { get; set; }

        public short Order { get; set; }

        public int? ErpId { get; set; }
        
        public int? UserApplicationId { get; set; }
    }
}
