/*
 * Cancels a contract by deleting it from the contract repository, allowed only for an
 * authenticated user whose profile is "Admin". The authorization check runs inside the try, so a
 * rejected user never reaches the repository. Every outcome, thrown exceptions included, comes
 * back to the caller as a CommandResult rather than as an exception.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.CommandHandlers;

internal sealed class ContratoCancelarHandler :
	CommandHandler<ContratoCommandCancelar, CommandResult<ContratoDto>>
{
	private readonly IRepositoryContrato repository;
	private readonly IAccountService account;

	public ContratoCancelarHandler(IRepositoryContrato repositorio, IAccountService accountService)
	{
		repository = repositorio;
		account = accountService;
	}

	public async Task<CommandResult<ContratoDto>> Handle(
		ContratoCommandCancelar command, EventPublisher eventPublisher, CancellationToken cancellationToken)
	{
		try
		{
			Autorizacao.ValidateUser(account, "Admin");

			// The delete is keyed by the id inside the command's Dto. A false result means no
			// contract was removed and is reported as IDNaoEncontrado; a successful cancel returns
			// Ok with no DTO.
			var success = await repository.DeleteAsync(command.Dto.Id).ConfigureAwait(false);

			return success ? CommandResult<ContratoDto>.Ok() : CommandResult<ContratoDto>.Fail(ResultCode.IDNaoEncontrado);
		}
		catch (UnauthorizedAccessException)
		{
			return CommandResult<ContratoDto>.Fail(ResultCode.UsuarioNaoAutorizado);
		}
		catch (Exception)
		{
			return CommandResult<ContratoDto>.Fail(ResultCode.FalhaDestinoOcupado);
		}
	}
}
