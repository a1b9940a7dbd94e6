/*
 * Carries just a company's Guid id and name for light listings.
 */
using System;

namespace Application.Controllers.Resources;

public class CompanyMinimalInfo
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
