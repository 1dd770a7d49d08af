/*
 * Books a student into a lesson and charges one class credit to one of their contracts. It finds
 * the student's contracts for the lesson's date and time, picks one with credit left and lowers
 * its count in memory. It then reloads the lesson, adds the booking, and saves the lesson and the
 * contract. Every outcome, including thrown exceptions, comes back as a CommandResult.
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

internal sealed class AulaAgendarParticipacaoHandler : CommandHandler<AulaCommandAgendarParticipacao, CommandResult<AulaDto>>
{
    private readonly IRepositoryAula repositoryAula;
    private readonly IRepositoryContrato repositoryContrato;
    private readonly IAccountService account;

    public AulaAgendarParticipacaoHandler(IRepositoryAula repositoryAula, IRepositoryContrato repositoryContrato, IAccountService account)
    {
        this.repositoryAula = repositoryAula;
        this.repositoryContrato = repositoryContrato;
        this.account = account;
    }

    public async Task<CommandResult<AulaDto>> Handle(AulaCommandAgendarParticipacao command, EventPublisher eventPublisher, CancellationToken cancellationToken)
    {
        try
        {
            // Unlike the query handlers, the check is passed "Admin". An
            // UnauthorizedAccessException thrown from it becomes the Unauthorized result below.
            Autorizacao.ValidateUser(account, "Admin");

            var contratos = await repositoryContrato
            .GetByAlunoAndOrProfessorAsync(idAluno: command.AlunoDto.Id, dtAula: command.AulaDto.DataHora)
            .ConfigureAwait(false);

            // Having no contract at all for this student and date is reported as Invalid_Student.
            // This is a different result from contracts that exist but have no credit left.
            if(contratos == null || !contratos.Any())
                return CommandResult<AulaDto>.Fail(ResultCode.Invalid_Student);

            // Takes the first contract with credit, in the order the repository returns them. For
            // example, remaining counts of 0 and 3 pick the second contract, which drops to 2. The
            // decrement exists only in memory until the contract is saved.
            var contrato = contratos.FirstOrDefault(c => c.QtdAulasRestantes > 0);
            if (contrato == null)
                return CommandResult<AulaDto>.Fail(ResultCode.No_Class_Available);
            contrato.QtdAulasRestantes--;

            // The lesson is loaded from storage, so bookings made since the caller read it are
            // kept.
            var aula = await repositoryAula.GetByIDAsync(command.AulaDto.Id).ConfigureAwait(false);
            // Returning here skips every save, so the in-memory decrement is discarded.
            if (aula == null)
                return CommandResult<AulaDto>.Fail(ResultCode.Not_Found);
            aula.AgendarParticipacao(contrato);

            // The lesson is saved before the contract. If the lesson save fails, the decremented
            // credit is never written; if the contract save fails, the booking is taken back out.
            var sucesso = await repositoryAula.UpdateAsync(aula).ConfigureAwait(false);
            if(sucesso)
            {
                sucesso = await repositoryContrato.UpdateAsync(contrato).ConfigureAwait(false);
                if(!sucesso)
                {
                    // Removes the last participation, taken to be the one just added. The result
                    // of this second lesson save is not checked, and the command still reports
                    // Database_Error.
                    aula.CancelarParticipacao(aula.Participacoes.Last().Id);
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
