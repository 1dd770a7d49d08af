// Stand-in for the maker's messaging framework (outside code): only the members the handlers use.
using Microsoft.Extensions.DependencyInjection;

namespace Solribex.Framework.Aplicacao.Messaging;

/// <summary>
/// Hands each event to every EventMessageHandler of its type registered in the container.
/// </summary>
public sealed class EventPublisher(IServiceProvider services)
{
    public void Publish<TEvent>(TEvent evento)
    {
        foreach (var handler in services.GetServices<EventMessageHandler<TEvent>>())
            handler.Handle(evento, CancellationToken.None).GetAwaiter().GetResult();
    }
}
