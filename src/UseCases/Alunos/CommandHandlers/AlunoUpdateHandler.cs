/*
 * Updates a student for an Admin caller. The incoming DTO becomes an entity, and UpdateAsync saves
 * it. On success the handler publishes EventoAlunoAtualizado and returns the same values. A false
 * update result yields BadRequest.
 */
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Framework.Aplicacao.Messaging;


namespace Solribex.Cursos.CasosDeUso.UseCases.Alunos.CommandHandlers;

internal sealed class AlunoUpdateHandler(IRepositoryAluno repository, IAccountService account) : CommandHandler<AlunoCommandUpdate, CommandResult<AlunoDto>>
{
    private readonly IRepositoryAluno repository = repository;
    private readonly IAccountService account = account;

    public async Task<CommandResult<AlunoDto>> Handle(AlunoCommandUpdate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            Autorizacao.ValidateUser(account, "Admin");
            Aluno entityComAlteracoes = command.Dto.ToEntity(); 
            
            Aluno entity = await repository.GetByIDAsync(entityComAlteracoes.Id).ConfigureAwait(false);

            bool sucesso= await repository.UpdateAsync(entityComAlteracoes).ConfigureAwait(false);
            if (!sucesso)
                return CommandResult<AlunoDto>.Fail(ResultCode.BadRequest);

            // Publica evento de domínio após atualização
            var evento = new EventoAlunoAtualizado(entityComAlteracoes.ToDto());
            eventPublisher.Publish(evento); 

            // The returned DTO is built from the command's own values, not re-read from the
            // repository after saving.
            return CommandResult<AlunoDto>.Ok(entityComAlteracoes.ToDto());
        }
        catch (UnauthorizedAccessException)
        {
            return CommandResult<AlunoDto>.Fail(ResultCode.Forbidden);
        }
        catch (Exception)
        {
            // Every exception other than UnauthorizedAccessException maps to NotFound here,
            // whether it comes from the mapping, the repository calls or event publishing.
            return CommandResult<AlunoDto>.Fail(ResultCode.NotFound);
        }
    }
}
