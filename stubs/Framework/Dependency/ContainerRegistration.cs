// Stand-in for the maker's dependency framework (outside code), handing on to
// Microsoft.Extensions.DependencyInjection: only the members the registration uses.
namespace Solribex.Infraestrutura.Dependency;

/// <summary>
/// One transient registration: the type asked for and the type that answers it.
/// </summary>
public sealed record ContainerRegistration(Type ServiceType, Type ImplementationType);

public static class ContainerRegistrationExtensions
{
    /// <summary>
    /// Each registration again under every interface its type implements.
    /// </summary>
    public static IEnumerable<ContainerRegistration> WithAbstractions(this IEnumerable<ContainerRegistration> registrations) =>
        registrations.SelectMany(r => r.ImplementationType.GetInterfaces()
            .Select(abstraction => r with { ServiceType = abstraction })
            .Prepend(r));
}
