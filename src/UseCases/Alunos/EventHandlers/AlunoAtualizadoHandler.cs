/*
 * Handles the student-updated event by awaiting an already completed task and returning, so
 * neither the notification nor the cancellation token is read.
 */
using System.Threading;
using System.Threading.Tasks;

using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Cursos.Mensagem.Alunos;

namespace Solribex.Cursos.CasosDeUso.UseCases.Alunos.EventHandlers;

internal sealed class AlunoAtualizadoHandler : EventMessageHandler<EventoAlunoAtualizado>
{
    public async Task Handle(EventoAlunoAtualizado notification, CancellationToken cancellationToken)
    {
        await Task.CompletedTask.ConfigureAwait(false);
    }
}
