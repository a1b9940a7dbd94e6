/*
 * A route constraint that accepts a route value only when its string form parses as a
 * UnixTimestamp. Routes with a missing or null value never match.
 */
using Domain.Common;

namespace Application.CaWebAPI.Constraints;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

public class TimestampRouteConstraint : IRouteConstraint
{
    public bool Match(
        HttpContext? httpContext, 
        IRouter? route, 
        string routeKey, 
        RouteValueDictionary values, 
        RouteDirection routeDirection)
    {
        if (values.TryGetValue(routeKey, out var value) 
            && value != null 
            && UnixTimestamp.TryParse(value.ToString(), out _))
        {
            return true;
        }

        return false;
    }
}
