/*
 * Deletes a lesson by id for a caller who passes the "Admin" check. It returns an empty success
 * result or a failure code, and the two catch blocks turn every exception into a result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;


namespace Solribex.Cursos.CasosDeUso.UseCases.Aulas.CommandHandlers;

internal sealed class AulaDeleteHandler : CommandHandler<AulaCommandDelete, CommandResult<AulaDto>>
{
    private readonly IRepositoryAula repository;
    private readonly IAccountService account;
    public AulaDeleteHandler(IRepositoryAula repositorio, IAccountService accountService)
    {
        this.repository = repositorio;
        this.account = accountService;
    }

    public async Task<CommandResult<AulaDto>> Handle(AulaCommandDelete command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            Autorizacao.ValidateUser(account, "Admin");

            // A false return from the repository is read as no lesson with that id and reported as
            // Not_Found, not as a database error.
            var success = await repository.DeleteAsync(command.Id).ConfigureAwait(false);

            // Ok() carries no DTO, so callers get no copy of the deleted lesson.
            return success ? CommandResult<AulaDto>.Ok() :
                    CommandResult<AulaDto>.Fail(ResultCode.Not_Found);
        }
        catch (UnauthorizedAccessException)
        {
            return CommandResult<AulaDto>.Fail(ResultCode.Unauthorized);
        }
        catch (Exception)
        {
            return CommandResult<AulaDto>.Fail(ResultCode.Unknown_Error);
        }
    }
}
