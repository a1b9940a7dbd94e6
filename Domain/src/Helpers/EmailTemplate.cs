namespace Domain.Helpers;

/// <summary>
/// HTML frame of notification emails; APP_LOGO, APP_TITLE, APP_SUBTITLE and APP_CONTENT are
/// replaced by the caller.
/// </summary>
public static class EmailTemplate
{
    public const string DelegationEmailTemplate = """
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"></head>
<body style="font-family: Arial, sans-serif; background-color: #f4f4f4; margin: 0; padding: 20px;">
  <table align="center" width="600" cellpadding="0" cellspacing="0" style="background-color: #ffffff;">
    <tr><td style="padding: 20px; text-align: center;"><img src="APP_LOGO" alt="" style="max-height: 60px;"></td></tr>
    <tr><td style="padding: 0 20px;"><h2 style="margin: 0;">APP_TITLE</h2></td></tr>
    <tr><td style="padding: 5px 20px; color: #666666;">APP_SUBTITLE</td></tr>
    <tr><td style="padding: 20px;">APP_CONTENT</td></tr>
  </table>
</body>
</html>
""";
}
