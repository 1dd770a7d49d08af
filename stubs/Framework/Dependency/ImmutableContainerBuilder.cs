// Stand-in for the maker's dependency framework (outside code), handing on to
// Microsoft.Extensions.DependencyInjection: only the members the registration uses.
using Microsoft.Extensions.DependencyInjection;

namespace Solribex.Infraestrutura.Dependency;

/// <summary>
/// Holds a fixed list of registrations, which a caller adds to its service collection.
/// </summary>
public abstract class ImmutableContainerBuilder(IEnumerable<ContainerRegistration> registrations)
{
    private readonly IReadOnlyList<ContainerRegistration> registrations = registrations.ToList();

    protected static ContainerRegistration CreateTransient<T>() where T : class =>
        new(typeof(T), typeof(T));

    public IServiceCollection AddTo(IServiceCollection services)
    {
        foreach (var registration in registrations)
            services.AddTransient(registration.ServiceType, registration.ImplementationType);
        return services;
    }
}
