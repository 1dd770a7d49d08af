/*
 * Returns the contracts of one student, narrowed by the query's VigenteEm value, for any
 * authenticated user. It calls the same repository search as the professor and student-professor
 * queries and differs only in the arguments it passes.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.QueryHandlers;

public class ContratoGetByAlunoHandler : QueryHandler<ContratoQueryGetByAluno, IEnumerable<ContratoDto>>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoGetByAlunoHandler(IRepositoryContrato repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}

	public async Task<IEnumerable<ContratoDto>> Handle(
		ContratoQueryGetByAluno query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);
		// This check comes after authorization, so an unauthenticated call with a null query
		// throws UnauthorizedAccessException, not ArgumentNullException.
		ArgumentNullException.ThrowIfNull(query);

        // The professor argument is 0 here, whereas ContratoGetByAlunoProfessorHandler passes
        // query.IdProfessor in that position.
        var entities = await repository.GetByAlunoAndOrProfessorAsync(query.IdAluno, 0, query.VigenteEm).ConfigureAwait(false);

		return entities.Select(x => Adapters.ContratoAdapter.ToDto(x));
	}
}
