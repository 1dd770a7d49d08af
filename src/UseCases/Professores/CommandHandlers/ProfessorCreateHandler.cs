/*
 * Registers a new professor for an "Admin" user. The command's Dto becomes an entity through
 * ProfessorAdapter and is added to the repository, and that same entity is mapped back to the DTO
 * returned in Ok. Unlike ContratoCreateHandler, no field is adjusted between adapting and storing.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoProfessor;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Professores.CommandHandlers;

internal sealed class ProfessorCreateHandler :
	CommandHandler<ProfessorCommandCreate, CommandResult<ProfessorDto>>
{
	private readonly IRepositoryProfessor repository;
	private readonly IAccountService account;

	public ProfessorCreateHandler(IRepositoryProfessor repository, IAccountService account)
	{
		this.repository = repository;
		this.account = account;
	}

	public async Task<CommandResult<ProfessorDto>> Handle(
		ProfessorCommandCreate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
	{
		try
		{
			Autorizacao.ValidateUser(account, "Admin");

			var entity = Adapters.ProfessorAdapter.ToEntity(command.Dto);
			await repository.AddAsync(entity).ConfigureAwait(false);

			return CommandResult<ProfessorDto>.Ok(Adapters.ProfessorAdapter.ToDto(entity));
		}
		catch (UnauthorizedAccessException)
		{
			// An authorization failure becomes UsuarioNaoAutorizado. Any other exception,
			// including one from AddAsync, falls to the next catch and becomes
			// FalhaDestinoOcupado.
			return CommandResult<ProfessorDto>.Fail(ResultCode.UsuarioNaoAutorizado);
		}
		catch (Exception)
		{
			return CommandResult<ProfessorDto>.Fail(ResultCode.FalhaDestinoOcupado);
		}
	}
}
