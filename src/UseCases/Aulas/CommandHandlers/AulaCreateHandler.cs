/*
 * Creates a lesson from the command's DTO once the caller passes the "Admin" check and the DTO
 * passes a teacher check and a date check. It stores the entity through the repository and returns
 * it mapped back to a DTO.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Utils;


namespace Solribex.Cursos.CasosDeUso.UseCases.Aulas.CommandHandlers;

internal sealed class AulaCreateHandler : CommandHandler<AulaCommandCreate, CommandResult<AulaDto>>
{
    private readonly IRepositoryAula repository;
    private readonly IAccountService account;

    public AulaCreateHandler(IRepositoryAula repository, IAccountService account)
    {
        this.repository = repository;
        this.account = account;
    }

    public async Task<CommandResult<AulaDto>> Handle(AulaCommandCreate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            Autorizacao.ValidateUser(account, "Admin");

            // A teacher id of 0 or below is refused before the date is looked at.
            if(command.Dto.IdProfessor <= 0)
                return CommandResult<AulaDto>.Fail(ResultCode.Invalid_Teacher);
            // Compares against local DateTime.Now, so a lesson set even a moment in the past is
            // refused.
            if(command.Dto.DataHora < DateTime.Now)
                return CommandResult<AulaDto>.Fail(ResultCode.Invalid_Class_Date);

            var entity = AulaAdapter.ToEntity(command.Dto);
            await repository.AddAsync(entity).ConfigureAwait(false);
            // The DTO is built from the entity after AddAsync, so any values the repository sets
            // on that object appear in the result.
            return CommandResult<AulaDto>.Ok(AulaAdapter.ToDto(entity));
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
