/*
 * Overwrites a professor's stored data with the command's Dto for an "Admin" user. The Dto is
 * adapted to an entity and handed whole to UpdateAsync, so the update is keyed by whatever
 * identity that entity carries. On success, the same entity is mapped back into the returned DTO.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoProfessor;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Professores.CommandHandlers;

internal sealed class ProfessorUpdateHandler :
	CommandHandler<ProfessorCommandUpdate, CommandResult<ProfessorDto>>
{
	private readonly IRepositoryProfessor repository;
	private readonly IAccountService account;

	public ProfessorUpdateHandler(IRepositoryProfessor repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}

	public async Task<CommandResult<ProfessorDto>> Handle(
		ProfessorCommandUpdate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
	{
		try
		{
			Autorizacao.ValidateUser(account, "Admin");

			var entity = Adapters.ProfessorAdapter.ToEntity(command.Dto);
			// A false return is the not-found path, while a thrown exception is handled in the
			// general catch below.
			bool success = await repository.UpdateAsync(entity).ConfigureAwait(false);

			return success ? CommandResult<ProfessorDto>.Ok(Adapters.ProfessorAdapter.ToDto(entity)) :
				CommandResult<ProfessorDto>.Fail(ResultCode.IDNaoEncontrado);
		}
		catch (UnauthorizedAccessException)
		{
			// The authorization check sits inside the try, so its exception is caught here before
			// the general catch can see it.
			return CommandResult<ProfessorDto>.Fail(ResultCode.UsuarioNaoAutorizado);
		}
		catch (Exception)
		{
			// An exception during the update is reported as FalhaDestinoOcupado; an unknown id is
			// IDNaoEncontrado above.
			return CommandResult<ProfessorDto>.Fail(ResultCode.FalhaDestinoOcupado);
		}
	}
}
