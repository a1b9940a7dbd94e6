/*
 * Settings for a REST source: base URL, login, password, audience and an empty-entrance flag.
 */
namespace Application.Core.Configuration;

public class RcpImperoRestConfiguration
{
    public string BaseUrl { get; set; }
    public string Login { get; set; }
    public string Password { get; set; }
    public string Audience { get; set; }
    public bool AllowEmptyEntrance { get; set; }
}
