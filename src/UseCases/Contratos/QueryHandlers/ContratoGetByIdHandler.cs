/*
 * Looks up one contract by id for any authenticated user and returns its DTO, or null when the
 * repository finds nothing. Exceptions from the authorization check, the null-argument check or
 * the repository are not caught here.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.QueryHandlers;

public class ContratoGetByIdHandler : QueryHandler<ContratoQueryGetByID, ContratoDto?>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoGetByIdHandler(IRepositoryContrato repositorio, IAccountService accountService)
	{
		repository = repositorio;
		account = accountService;
	}

	public async Task<ContratoDto?> Handle(
		ContratoQueryGetByID query, CancellationToken cancellationToken)
	{
		Autorizacao.ValidateUser(account);
		ArgumentNullException.ThrowIfNull(query);

		var entity = await repository.GetByIDAsync(query.Id).ConfigureAwait(false);
		// A missing contract is reported as null rather than as an error, matching the nullable
		// ContratoDto? result type.
		return entity is not null ? Adapters.ContratoAdapter.ToDto(entity) : null;
	}
}
