/*
 * Carries the outcome of one send: a success flag or error text.
 */
namespace SmsEagle.Message.Service
{
    public class SmsEagleResponse
    {
        public bool IsSuccessfully { get; set; }
        public string Error { get; set; }
    }
}
