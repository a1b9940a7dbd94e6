/*
 * Component value types with mixed numbering. Napis through LMD take 0–5, and File and Graphic
 * take 256 and 257.
 */
namespace Domain.Hr;

public enum ComponentValueType
{
    Napis,
    Data,
    Slownik,
    Ulamek,
    UlamekJakoCzas,
    LMD,
    /// <summary>
    /// liczba jumps to 255, then Email restarts at 6, so Tel through MedicalExam take 7–16.
    /// </summary>
    liczba = 255,
    Email = 6,
    Tel,
    Procent,
    Pesel,
    Nip,
    Regon,
    Iban,
    Rating,
    Checkbox,
    PostalCode,
    MedicalExam,
    File = 256,
    Graphic = 257,
}
