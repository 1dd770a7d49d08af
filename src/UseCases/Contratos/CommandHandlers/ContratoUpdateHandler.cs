/*
 * Handles a contract update command. After the Admin check, it converts the command's DTO to an
 * entity, has the repository update it, and on success returns that entity converted back to a
 * DTO. Exceptions are turned into failure codes instead of propagating.
 */
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Framework.Aplicacao.Messaging;


namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.CommandHandlers;


internal class ContratoUpdateHandler : CommandHandler<ContratoCommandUpdate, CommandResult<ContratoDto>>
{
    private readonly IRepositoryContrato _repository;
    private readonly IAccountService _account;

    public ContratoUpdateHandler(IRepositoryContrato repository, IAccountService account)
    {
        _repository = repository;
        _account = account;
    }

    public async Task<CommandResult<ContratoDto>> Handle(ContratoCommandUpdate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            Autorizacao.ValidateUser(_account, "Admin");
            // The conversion is inside the try, so a failure here also ends as UnHandledException.
            var entity = command.Dto.ToEntity();
            bool sucesso = await _repository.UpdateAsync(entity);
            // The returned DTO is built from the entity that was sent, not reread from the
            // repository.
            if (sucesso) return CommandResult<ContratoDto>.Ok(entity.ToDto(), ResultCode.Ok);
            else return CommandResult<ContratoDto>.Fail(ResultCode.BackingServiceUnacessible);
        }
        catch (System.UnauthorizedAccessException)
        {

            // This specific catch must come before the general one, since C# requires catch
            // clauses to run from more specific to more general.
            return CommandResult<ContratoDto>.Fail(ResultCode.UnAuthorized);
        }
        catch (System.Exception)
        {

            return CommandResult<ContratoDto>.Fail(ResultCode.UnHandledException);
        }

    }

}
