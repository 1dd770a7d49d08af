// Stand-in for the maker's messaging framework (outside code): only the members the handlers use.
namespace Solribex.Framework.Aplicacao.Messaging;

/// <summary>
/// Handles one command; the publisher carries the events the command raises.
/// </summary>
public interface CommandHandler<TCommand, TResult>
{
    Task<TResult> Handle(TCommand command, EventPublisher eventPublisher, CancellationToken cancellationToken);
}
