/*
 * Link row joining a grouped element to one attribute model; Lp defaults to 0 and is copied onto
 * virtual links.
 */
namespace Domain;

public class HrAttributeToElement
{
    public int Id { get; set; }

    public int  AttributeId { get; set; }
    public HrComponentModel Attribute { get; set; }

    public int GroupedElementId { get; set; }
    public HrComponentModel GroupedElement { get; set; }

    public int Lp { get; set; } = 0;
}
