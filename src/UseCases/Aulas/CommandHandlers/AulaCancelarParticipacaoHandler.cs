/*
 * Cancels a student's booking in a lesson and gives one credit back to the contract it was charged
 * to. It reloads the lesson, finds the student's participation, loads that participation's
 * contract and raises its remaining count. It then removes the booking and saves the lesson and
 * the contract in that order. Exceptions become Unauthorized or Unknown_Error results.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.Utils;


namespace Solribex.Cursos.CasosDeUso.UseCases.Aulas.CommandHandlers;

internal sealed class AulaCancelarParticipacaoHandler : CommandHandler<AulaCommandCancelarParticipacao, CommandResult<AulaDto>>
{
    private readonly IRepositoryAula repositoryAula;
    private readonly IRepositoryContrato repositoryContrato;
    private readonly IAccountService account;

    public AulaCancelarParticipacaoHandler(IRepositoryAula repositoryAula, IRepositoryContrato repositoryContrato, IAccountService account)
    {
        this.repositoryAula = repositoryAula;
        this.repositoryContrato = repositoryContrato;
        this.account = account;
    }

    public async Task<CommandResult<AulaDto>> Handle(AulaCommandCancelarParticipacao command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            Autorizacao.ValidateUser(account, "Admin");

            var aula = await repositoryAula.GetByIDAsync(command.AulaDto.Id).ConfigureAwait(false);
            if (aula == null)
                return CommandResult<AulaDto>.Fail(ResultCode.Not_Found);

            // Matches on the student's Id only. If the student appears more than once, the first
            // participation found is the one cancelled.
            var participacao = aula.Participacoes.FirstOrDefault(p => p.IdAluno == command.AlunoDto.Id);
            if(participacao == null)
                return CommandResult<AulaDto>.Fail(ResultCode.Not_Found);

            // The credit goes back to the contract recorded on the participation, not to one
            // looked up by student or date.
            var contrato = await repositoryContrato.GetByIDAsync(participacao.IdContrato).ConfigureAwait(false);
            if(contrato == null)
                return CommandResult<AulaDto>.Fail(ResultCode.Not_Found);

            // Keeps the remaining count at or below the contracted total. With 10 classes
            // contracted, 10 remaining is refused, while 7 remaining becomes 8.
            if(contrato.QtdAulasRestantes >= contrato.QtdAulasContratadas)
                return CommandResult<AulaDto>.Fail(ResultCode.No_Class_Available);
            contrato.QtdAulasRestantes++;

            aula.CancelarParticipacao(participacao.Id);
            // The lesson is saved first. The contract update runs only if that succeeds; if it
            // fails, the booking is put back. Either failure reports Database_Error.
            var sucesso = await repositoryAula.UpdateAsync(aula).ConfigureAwait(false);
            if(sucesso)
            {
                sucesso = await repositoryContrato.UpdateAsync(contrato).ConfigureAwait(false);
                if(!sucesso)
                {
                    // Puts the same participation object back into the collection. The result of
                    // the re-save is ignored, and the command still fails with Database_Error.
                    aula.Participacoes.Add(participacao);
                    await repositoryAula.UpdateAsync(aula).ConfigureAwait(false);
                }
            }

            return sucesso ? CommandResult<AulaDto>.Ok(AulaAdapter.ToDto(aula)) :
                    CommandResult<AulaDto>.Fail(ResultCode.Database_Error);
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
