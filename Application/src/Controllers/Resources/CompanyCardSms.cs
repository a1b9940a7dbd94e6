/*
 * Holds a company's SMS credentials, the from value and the chosen SmsSender.
 */
using Domain.Enums;

namespace Application.Controllers.Resources;

public class CompanyCardSms
{
    public string SmsSid { get; set; }
    public string SmsToken { get; set; }
    public string SmsFrom { get; set; }
    public SmsSender SmsSender { get; set; }
}
