/*
 * Lists application error codes; only a missing company default work-time scheme exists.
 */
namespace Presentation.Controllers;

public enum AppExceptionCode
{
    NotFoundDefaultWorkTimeSchemeForCompany
}
