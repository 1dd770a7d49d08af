/*
 * Deletes a student by id for an Admin caller, then publishes EventoAlunoExcluido carrying only
 * that id. If DeleteAsync returns false, the handler answers BadRequest and publishes nothing. On
 * success the result wraps null rather than the removed student.
 */
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Alunos.CommandHandlers;

internal sealed class AlunoDeleteHandler(IRepositoryAluno repository, IAccountService account) : CommandHandler<AlunoCommandDelete, CommandResult<AlunoDto>>
{
    private readonly IRepositoryAluno repository = repository;
    private readonly IAccountService account = account;

    public async Task<CommandResult<AlunoDto>> Handle(AlunoCommandDelete command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            Autorizacao.ValidateUser(account, "Admin");
            int id = command.Id;
            bool success = await repository.DeleteAsync(id).ConfigureAwait(false);
            if (!success)
                return CommandResult<AlunoDto>.Fail(ResultCode.BadRequest);

            // Cria DTO mínimo para o evento (para handlers se necessário)
            var alunoDtoParaEvento = new AlunoDto { Id = id, Nome=string.Empty };
            
            // Publica evento de domínio
            var evento = new EventoAlunoExcluido(alunoDtoParaEvento);
            // Listeners receive the Id with Nome set to an empty string, because the removed
            // record is never read here.
            eventPublisher.Publish(evento); 


            return CommandResult<AlunoDto>.Ok(null);
        }
        catch (UnauthorizedAccessException)
        {
            return CommandResult<AlunoDto>.Fail(ResultCode.Forbidden);
        }
        catch (Exception)
        {
            // Any exception other than UnauthorizedAccessException, whether thrown by the deletion
            // or by publishing, is reported as Conflict rather than InternalServerError.
            return CommandResult<AlunoDto>.Fail(ResultCode.Conflict);
        }
    }
}
