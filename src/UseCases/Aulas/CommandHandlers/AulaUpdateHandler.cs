/*
 * Overwrites a stored lesson with the command's DTO for a caller who passes the "Admin" check. The
 * DTO is mapped straight to an entity and handed to the repository, without loading the current
 * record first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;

namespace Solribex.Cursos.CasosDeUso.UseCases.Aulas.CommandHandlers;

internal sealed class AulaUpdateHandler : CommandHandler<AulaCommandUpdate, CommandResult<AulaDto>>
{
    private readonly IRepositoryAula repository;
    private readonly IAccountService account;
    public AulaUpdateHandler(IRepositoryAula repository, IAccountService account)
    {
        this.repository = repository;
        this.account = account;
    }

    public async Task<CommandResult<AulaDto>> Handle(AulaCommandUpdate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            Autorizacao.ValidateUser(account, "Admin");

            var entity = AulaAdapter.ToEntity(command.Dto);
            // A false result is reported as Not_Found. The handler does not tell apart the
            // repository's reasons for returning false.
            var sucesso = await repository.UpdateAsync(entity).ConfigureAwait(false);
            // The returned DTO is rebuilt from the entity just sent, not read again from storage.
            return sucesso ? CommandResult<AulaDto>.Ok(AulaAdapter.ToDto(entity)) :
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
