/*
 * Fetches one professor by id for any authenticated user and returns its DTO, or null when none is
 * found. Authorization is checked before the null-query check, so an unauthenticated caller gets
 * UnauthorizedAccessException even when the query is null.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoProfessor;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Professores.QueryHandlers;

public class ProfessorGetByIdHandler : QueryHandler<ProfessorQueryGetByID, ProfessorDto?>
{
	private readonly IRepositoryProfessor repository;
	private readonly IAccountService account;

	public ProfessorGetByIdHandler(IRepositoryProfessor repositorio, IAccountService accountService)
	{
		repository = repositorio;
		account = accountService;
	}

	public async Task<ProfessorDto?> Handle(
		ProfessorQueryGetByID query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);
		ArgumentNullException.ThrowIfNull(query);

		var entity = await repository.GetByIDAsync(query.Id).ConfigureAwait(false);
		// A missing professor is returned as null, matching the nullable ProfessorDto? result,
		// rather than raising an error.
		return entity is not null ? Adapters.ProfessorAdapter.ToDto(entity) : null;
	}
}
