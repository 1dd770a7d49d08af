/*
 * Returns contracts matching both a student id and a professor id, plus the query's VigenteEm
 * value, for any authenticated user. Three handlers call GetByAlunoAndOrProfessorAsync, and this
 * is the only one that passes ids from the query in both positions; the other two put 0 in one of
 * them. Results are mapped to ContratoDto lazily.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.QueryHandlers;

public class ContratoGetByAlunoProfessorHandler : QueryHandler<ContratoQueryGetByAlunoProfessor, IEnumerable<ContratoDto>>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoGetByAlunoProfessorHandler(IRepositoryContrato repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}
	
	public async Task<IEnumerable<ContratoDto>> Handle(
		ContratoQueryGetByAlunoProfessor query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);
		// This must follow ValidateUser, so an authorization failure takes precedence over a null
		// query. Neither exception is caught here.
		ArgumentNullException.ThrowIfNull(query);

		// Chama o método do repositório que recupera os valores passados na query
		var entities = await repository
			.GetByAlunoAndOrProfessorAsync(query.IdAluno, query.IdProfessor, query.VigenteEm)
			.ConfigureAwait(false);

		// Converte os dados para Dto
		return entities.Select(x => Adapters.ContratoAdapter.ToDto(x));
	}
}
