/*
 * Handles a contract delete command. It checks the caller against the Admin role, asks the
 * repository to delete by id, and maps the outcome to a CommandResult code. Exceptions are caught
 * and returned as failure results instead of propagating.
 */
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Framework.Aplicacao.Messaging;


namespace Solribex.Cursos.CasosDeUso.UseCases.Contratos.CommandHandlers;


internal class ContratoDeleteHandler : CommandHandler<ContratoCommandDelete, CommandResult<ContratoDto>>
{
    private readonly IRepositoryContrato _repository;
    private readonly IAccountService _account;

    public ContratoDeleteHandler(IRepositoryContrato repository, IAccountService account)
    {
        _repository = repository;
        _account = account;
    }

    public async Task<CommandResult<ContratoDto>> Handle(ContratoCommandDelete command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            // An UnauthorizedAccessException thrown here is mapped to UnAuthorized below, and the
            // delete is then never attempted.
            Autorizacao.ValidateUser(_account, "Admin");
            bool success = await _repository.DeleteAsync(command.Id);
            // Success carries no payload (a default DTO). A false return from the repository is
            // reported as BackingServiceUnacessible.
            if (success) return CommandResult<ContratoDto>.Ok(default, ResultCode.Ok);
            else return CommandResult<ContratoDto>.Fail(ResultCode.BackingServiceUnacessible);

        }
        catch (System.UnauthorizedAccessException)
        {

            return CommandResult<ContratoDto>.Fail(ResultCode.UnAuthorized);
        }
        catch (System.Exception)
        {

            // Any other exception, including one from the repository, becomes UnHandledException,
            // and its details are discarded.
            return CommandResult<ContratoDto>.Fail(ResultCode.UnHandledException);
        }
    }
}
