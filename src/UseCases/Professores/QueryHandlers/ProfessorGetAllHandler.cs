/*
 * Lists professors for any authenticated user by reading from the professor repository and mapping
 * each entity through ProfessorAdapter. No profile is required, and an authorization failure
 * propagates to the caller uncaught.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoProfessor;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Professores.QueryHandlers;

internal sealed class ProfessorGetAllHandler : QueryHandler<ProfessorQueryGetAll, IEnumerable<ProfessorDto>>
{
	private readonly IRepositoryProfessor repository;
	private readonly IAccountService account;

	public ProfessorGetAllHandler(IRepositoryProfessor repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}

	public async Task<IEnumerable<ProfessorDto>> Handle(
		ProfessorQueryGetAll query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);

		// This is the same call as ProfessorGetManyHandler, with the Top and Skip positions both
		// set to 0.
		var entities = await repository.GetManyAsync(0, 0).ConfigureAwait(false);

		// Select is deferred, so ProfessorAdapter runs only when the caller enumerates.
		return entities.Select(x => Adapters.ProfessorAdapter.ToDto(x));
	}
}
