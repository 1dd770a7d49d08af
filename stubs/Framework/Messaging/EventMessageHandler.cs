// Stand-in for the maker's messaging framework (outside code): only the members the handlers use.
namespace Solribex.Framework.Aplicacao.Messaging;

/// <summary>
/// Receives every published event of its type.
/// </summary>
public interface EventMessageHandler<TEvent>
{
    Task Handle(TEvent evento, CancellationToken cancellationToken);
}
