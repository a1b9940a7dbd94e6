/*
 * Mutable struct grouping the settings for one connection: a database server, catalog and login, a
 * second ERP login, a template user, ERP API and file paths, Nip, an integrator type and an
 * import-type number.
 */
namespace Infrastructure.Services
{
    /// <summary>
    /// Being a struct, it is copied on each assignment, so setting a property on a copy leaves the
    /// original unchanged.
    /// </summary>
    public struct ConnectionParams
    {
        public string Server { get; set; }
        public string InitialCatalog { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string UserErp { get; set; }
        public string PasswordErp { get; set; }
        public string UserTemplate { get; set; }
        public string ErpApiPath { get; set; }
        public string ErpFilePath { get; set; }
        public string Nip { get; set; }
        public Domain.Enums.IntegratorType IntegratorType { get; set; }
        public int R2ActiveUsersImportType { get; set; }
    }
}
