/*
 * Handles a student create command. It first checks the caller against the Admin profile, then
 * maps the DTO to an entity and stores it. After that it publishes EventoAlunoCriado and returns
 * the stored entity as a DTO. Failures become result codes instead of propagating exceptions.
 */
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.CasosDeUso.UseCases.Alunos.CommandHandlers;

internal sealed class AlunoCreateHandler(IRepositoryAluno repository, IAccountService account) : CommandHandler<AlunoCommandCreate, CommandResult<AlunoDto>>
{
    private readonly IRepositoryAluno repository = repository;
    private readonly IAccountService account = account;

    public async Task<CommandResult<AlunoDto>> Handle(AlunoCommandCreate command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            // The check runs before any write; if it throws UnauthorizedAccessException, the catch
            // returns Forbidden and nothing is stored or published.
            Autorizacao.ValidateUser(account, "Admin");
            Aluno entity = command.Dto.ToEntity();
            await repository.AddAsync(entity).ConfigureAwait(false);

            // Publica evento de criação
            var evento = new EventoAlunoCriado(entity.ToDto());
            // This runs only after AddAsync completes, so a failed insert never emits the event.
            eventPublisher.Publish(evento);


            return CommandResult<AlunoDto>.Ok(entity.ToDto());
        }
        catch (UnauthorizedAccessException)
        {
            return CommandResult<AlunoDto>.Fail(ResultCode.Forbidden);
        }
        catch (Exception)
        {
            // Any other exception, including ArgumentNullException from a null Dto, ends as
            // InternalServerError.
            return CommandResult<AlunoDto>.Fail(ResultCode.InternalServerError);
        }
    }
}
