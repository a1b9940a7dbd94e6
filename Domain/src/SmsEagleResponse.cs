/*
 * Keeps the outcome of one sent SMS: text, sender, recipient, error message, success flag and send
 * time.
 */
using System;

namespace Domain;

public class SmsEagleResponse
{
    public int Id { get; set; }
    public string? Body { get; set; }
    public string? From { get; set; }
    public string? To { get; set; }
    public string? Error { get; set; }
    public bool IsSuccessfully { get; set; }
    public DateTime DateSent { get; set; }
}
