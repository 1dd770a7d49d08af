/*
 * Deletes a professor by id for an "Admin" user and reports the outcome as a CommandResult. The id
 * is read directly from the command, whereas ContratoCancelarHandler reads it from command.Dto.
 * Nothing is thrown to the caller: authorization failures, a missing id and repository exceptions
 * each map to a result code.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoProfessor;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Professores.CommandHandlers;

internal sealed class ProfessorDeleteHandler :
	CommandHandler<ProfessorCommandDelete, CommandResult<ProfessorDto>>
{
	private readonly IRepositoryProfessor repository;
	private readonly IAccountService account;

	public ProfessorDeleteHandler(IRepositoryProfessor repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}

	public async Task<CommandResult<ProfessorDto>> Handle(
		ProfessorCommandDelete command, EventPublisher eventPublisher, CancellationToken cancellationToken)
	{
		try
		{
			Autorizacao.ValidateUser(account, "Admin");

			var success = await repository.DeleteAsync(command.Id).ConfigureAwait(false);

			// A false return from DeleteAsync means no professor had that id. A successful delete
			// carries no DTO.
			return success ? CommandResult<ProfessorDto>.Ok() : CommandResult<ProfessorDto>.Fail(ResultCode.IDNaoEncontrado);
		}
		catch (UnauthorizedAccessException)
		{
			return CommandResult<ProfessorDto>.Fail(ResultCode.UsuarioNaoAutorizado);
		}
		catch (Exception)
		{
			return CommandResult<ProfessorDto>.Fail(ResultCode.FalhaDestinoOcupado);
		}
	}
}
