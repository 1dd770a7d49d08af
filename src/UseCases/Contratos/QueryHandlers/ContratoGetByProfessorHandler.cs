/*
 * Returns the contracts of one professor, narrowed by the query's VigenteEm value, for any
 * authenticated user. It calls the same repository search as the student queries, with the student
 * position set to 0.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.QueryHandlers;

public class ContratoGetByProfessorHandler : QueryHandler<ContratoQueryGetByProfessor, IEnumerable<ContratoDto>>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoGetByProfessorHandler(IRepositoryContrato repositorio, IAccountService accountService)
	{
		repository = repositorio;
		account = accountService;
	}

	public async Task<IEnumerable<ContratoDto>> Handle(
		ContratoQueryGetByProfessor query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);
		ArgumentNullException.ThrowIfNull(query);

		// The student argument is 0 here, whereas ContratoGetByAlunoHandler passes query.IdAluno
		// in that position; the professor id goes second.
		var entities = await repository
			.GetByAlunoAndOrProfessorAsync(0, query.IdProfessor, query.VigenteEm)
			.ConfigureAwait(false);

		// Select is deferred, so each ContratoDto is built only when the caller enumerates.
		return entities.Select(x => Adapters.ContratoAdapter.ToDto(x));
	}
}
