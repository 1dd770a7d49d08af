/*
 * Returns one page of contracts for any authenticated user by passing the query's Top and Skip
 * straight to the repository and mapping each entity to a ContratoDto. No bounds are checked here,
 * so the repository receives whatever values arrive.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.QueryHandlers;

public class ContratoGetManyHandler : QueryHandler<ContratoQueryGetMany, IEnumerable<ContratoDto>>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoGetManyHandler(IRepositoryContrato repositorio, IAccountService accountService)
	{
		repository = repositorio;
		account = accountService;
	}

	public async Task<IEnumerable<ContratoDto>> Handle(
		ContratoQueryGetMany query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);
		ArgumentNullException.ThrowIfNull(query);

		// Top comes before Skip in this call. ContratoGetAllHandler uses the same method with both
		// arguments set to 0.
		var entities = await repository.GetManyAsync(query.Top, query.Skip).ConfigureAwait(false);

		return entities.Select(x => Adapters.ContratoAdapter.ToDto(x));
	}
}
