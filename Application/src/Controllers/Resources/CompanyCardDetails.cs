/*
 * Holds a company's identifying and address fields, each a string marked with StringValidator:
 * name, shortcut, Nip, city, street, house and apartment numbers, postal code and administration
 * email.
 */
using Domain;

namespace Application.Controllers.Resources
{
    public class CompanyCardDetails
    {
        [StringValidator]
        public string Name { get; set; }

        [StringValidator]
        public string Shortcut { get; set; }
        
        [StringValidator]
        public string Nip { get; set; }

        [StringValidator]
        public string City { get; set; }

        [StringValidator]
        public string Street { get; set; }

        [StringValidator]
        public string HouseNumber { get; set; }

        [StringValidator]
        public string ApartmentNumber { get; set; }

        [StringValidator]
        public string PostalCode { get; set; }

        [StringValidator]
        public string AdministrationEmail { get; set; }
    }
}
