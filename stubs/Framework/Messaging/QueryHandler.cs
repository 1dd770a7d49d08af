// Stand-in for the maker's messaging framework (outside code): only the members the handlers use.
namespace Solribex.Framework.Aplicacao.Messaging;

/// <summary>
/// Answers one query without changing anything.
/// </summary>
public interface QueryHandler<TQuery, TResult>
{
    Task<TResult> Handle(TQuery query, CancellationToken cancellationToken);
}
