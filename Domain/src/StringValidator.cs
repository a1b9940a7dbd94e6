/*
 * Accepts null and empty strings, rejects any non-string value, and rejects strings whose first
 * character is '@', '=', '+' or '-'.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class StringValidator : ValidationAttribute
{
  public override bool IsValid(object? value)
  {
    if (value is null)
    {
      return true;
    }
    
    if (value is string s)
    {
      if (s.Length == 0)
      {
        return true;
      }
      
      return !new[] { '@', '=', '+', '-' }.Contains(s[0]);
    }

    return false; // Invalid if it's not a string
  }
}
