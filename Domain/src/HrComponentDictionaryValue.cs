/*
 * One entry of an HrComponentDictionary, holding trimmed text plus an optional ERP id, length
 * text, shortcut and description.
 */
using System.ComponentModel.DataAnnotations;
using lanreRex.Translate.Attributes;

namespace Domain;

public class HrComponentDictionaryValue
{
    public int Id { get; set; }

    [Required]
    [AutoTranslate]
    public string Value
    {
        get => _value;
        // Trims on every assignment and keeps null as null, so the stored text never carries outer
        // spaces.
        set => _value = value?.Trim();
    }

    private string _value;

    public int? ErpId { get; set; }

    public bool Hide { get; set; }

    public string? Length { get; set; }

    public string? ElementShortcut { get; set; }

    public int HrComponentDictionaryId { get; set; }

    public HrComponentDictionary HrComponentDictionary { get; set; }

    public string? Description { get; set; }

    /// <summary>
    /// returns in months, default 1
    /// </summary>
    public Enums.PeriodClosureLength GetLength()
    {
        var defaultLength = Enums.PeriodClosureLength.M1;

        if(String.IsNullOrWhiteSpace(Value))
        {
            return defaultLength;
        }

        // Matches the lowercased text against four literal phrases. For example, "6 Miesięcy"
        // becomes "6 miesięcy" and gives M6, while any other text, such as "2 miesięcy", falls
        // back to M1.
        return Value.ToLower().Trim() switch
        {
            "12 miesięcy" => Enums.PeriodClosureLength.M12,
            "6 miesięcy" => Enums.PeriodClosureLength.M6,
            "4 miesięcy" => Enums.PeriodClosureLength.M4,
            "3 miesięcy" => Enums.PeriodClosureLength.M3,
            _ => Enums.PeriodClosureLength.M1
        };
    }
}
