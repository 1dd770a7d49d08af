/*
 * Lists contracts for any authenticated user by reading from the repository and mapping each
 * entity to a ContratoDto, with no profile required. Unlike the command handlers, this handler
 * does not catch the UnauthorizedAccessException from the check, so it reaches the caller.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.QueryHandlers;

internal sealed class ContratoGetAllHandler : QueryHandler<ContratoQueryGetAll, IEnumerable<ContratoDto>>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoGetAllHandler(IRepositoryContrato repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}

	public async Task<IEnumerable<ContratoDto>> Handle(
		ContratoQueryGetAll query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);

		// Both arguments are 0, the same positions that ContratoGetManyHandler fills with
		// query.Top and query.Skip.
		var entities = await repository.GetManyAsync(0, 0).ConfigureAwait(false);

		// Select is deferred, so the adapter runs only when the caller enumerates the result.
		return entities.Select(x => Adapters.ContratoAdapter.ToDto(x));
	}
}
