/*
 * Registers the application layer in the container: a scoped deputy policy, every FluentValidation
 * validator in this assembly, and the MediatR handlers with a logging pre-processor and five
 * pipeline behaviours. It also adds a Dapper type handler, which lives in Dapper's static mapper
 * rather than in the service collection.
 */
using Application.Core.Helpers;
using Application.CaApplication.Common.Behaviours;
using Application.CaApplication.UserApplications.Deputies;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

namespace Application.CaApplication;

public static class ConfigureServices
{
    public static IServiceCollection AddApplicationServices(this IServiceCollection services)
    {
        services.AddScoped<IUserApplicationDeputyPolicy, UserApplicationDeputyPolicy>();
        services.AddValidatorsFromAssembly(typeof(ConfigureServices).Assembly);

        services.AddMediatR(cfg =>
        {
            cfg.RegisterServicesFromAssemblyContaining(typeof(ConfigureServices));
            cfg.AddOpenRequestPreProcessor(typeof(LoggingBehaviour<>));
            // MediatR wraps the handler in the order behaviours are added, so CachingBehaviour is
            // outermost and UnhandledExceptionBehaviour sits innermost, next to the handler.
            cfg.AddBehavior(typeof(IPipelineBehavior<,>), typeof(CachingBehaviour<,>));
            cfg.AddBehavior(typeof(IPipelineBehavior<,>), typeof(ValidationBehaviour<,>));
            cfg.AddBehavior(typeof(IPipelineBehavior<,>), typeof(PerformanceBehaviour<,>));
            cfg.AddBehavior(typeof(IPipelineBehavior<,>), typeof(AuthorizationBehaviour<,>));
            cfg.AddBehavior(typeof(IPipelineBehavior<,>), typeof(UnhandledExceptionBehaviour<,>));
        });

        Dapper.SqlMapper.AddTypeHandler(new DateOnlyHandler());
        return services;
    }
}
