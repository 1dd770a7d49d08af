/*
 * Creates a contract for an "Admin" user. The command's Dto is adapted to an entity, its
 * remaining-lesson count is seeded, and the entity is stored. That same entity instance is then
 * adapted back into the DTO returned inside Ok. Authorization and storage failures come back as
 * failed CommandResults instead of exceptions.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.CommandHandlers;

internal sealed class ContratoCreateHandler :
	CommandHandler<ContratoCommandCreate, CommandResult<ContratoDto>>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoCreateHandler(IRepositoryContrato repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}

	public async Task<CommandResult<ContratoDto>> Handle(
		ContratoCommandCreate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
	{
		try
		{
			Autorizacao.ValidateUser(account, "Admin");

			var entity = Adapters.ContratoAdapter.ToEntity(command.Dto);
			// This must be set before AddAsync so that both the stored contract and the returned
			// DTO start full. For example, 20 contracted lessons give 20 remaining.
			entity.QtdAulasRestantes = entity.QtdAulasContratadas; // Inicializa com o valor do contrato
			await repository.AddAsync(entity).ConfigureAwait(false);

			return CommandResult<ContratoDto>.Ok(Adapters.ContratoAdapter.ToDto(entity));
		}
		catch (UnauthorizedAccessException)
		{
			return CommandResult<ContratoDto>.Fail(ResultCode.UsuarioNaoAutorizado);
		}
		catch (Exception)
		{
			// Any exception other than an authorization failure, including one from AddAsync,
			// becomes FalhaDestinoOcupado.
			return CommandResult<ContratoDto>.Fail(ResultCode.FalhaDestinoOcupado);
		}
	}
}
