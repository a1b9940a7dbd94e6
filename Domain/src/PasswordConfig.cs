namespace Domain;

public class PasswordConfig
{
    public int Id { get; set; }
    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
    public int LengthOfPassword { get; set; }
    public bool CapitalLetter { get; set; }
    public bool LowerLetter { get; set; }
    public bool SpecialCharacter { get; set; }
    public bool Digit { get; set; }

    /// <summary>
    /// Ilość wcześniejszych haseł, która musi być różna od aktualnie przypisanego
    /// </summary>
    public int NumberOfPasswordsBack { get; set; }

    /// <summary>
    /// Czas życia hasła
    /// </summary>
    public int PasswordLifeTime { get; set; }
    /// <summary>
    /// Together with PasswordLifeTime, sets when the expiry warning starts, for example 90-day life
    /// and 7 days notice warns from day 83.
    /// </summary>
    public int NotifyDaysBeforePasswordExpiry { get; set; }
    public bool BlockUserData { get; set; }

    public PasswordConfig() { }
}
