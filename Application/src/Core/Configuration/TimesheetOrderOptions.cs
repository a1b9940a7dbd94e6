/*
 * Keeps database connection parts as separate fields: server, catalog, user and password.
 */
namespace Application.Core.Configuration;

 public class TimesheetOrderOptions
 {
     public string Server  { get; set; }
     public string InitialCatalog { get; set; }
     public string UserMsSql { get; set; }
     public string PasswordMsSql { get; set; }
 }
