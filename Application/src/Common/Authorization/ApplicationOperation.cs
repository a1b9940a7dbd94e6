/*
 * Operations that authorization can name; Reports is the only one.
 */
namespace Application.Common.Authorization;

public enum ApplicationOperation
{
    Reports
}
