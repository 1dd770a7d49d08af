/*
 * Returns one page of professors for any authenticated user by passing the query's Top and Skip
 * unchanged to the repository and mapping each entity to a ProfessorDto. Exceptions from
 * authorization, the null check or the repository are not caught here.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoProfessor;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Professores.QueryHandlers;

public class ProfessorGetManyHandler :
	QueryHandler<ProfessorQueryGetMany, IEnumerable<ProfessorDto>>
{
	private readonly IRepositoryProfessor repository;
	private readonly IAccountService account;

	public ProfessorGetManyHandler(IRepositoryProfessor repositorio, IAccountService accountService)
	{
		repository = repositorio;
		account = accountService;
	}

	public async Task<IEnumerable<ProfessorDto>> Handle(
		ProfessorQueryGetMany query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);
		ArgumentNullException.ThrowIfNull(query);

		// Top is the first argument and Skip the second; ProfessorGetAllHandler passes 0 for both.
		var entities = await repository.GetManyAsync(query.Top, query.Skip).ConfigureAwait(false);

		return entities.Select(x => Adapters.ProfessorAdapter.ToDto(x));
	}
}
