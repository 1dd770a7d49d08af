/*
 * Builds the use-case layer's dependency container from a fixed list of handler registrations.
 * GetRegistrations yields one CreateTransient registration per handler class: seven for students,
 * nine for lessons, ten for contracts and six for teachers. The constructor passes that sequence,
 * extended by WithAbstractions, to the ImmutableContainerBuilder base. No other registration
 * happens in this class.
 */
using Solribex.Cursos.CasosDeUso.UseCases.Aulas.CommandHandlers;
using Solribex.Cursos.CasosDeUso.UseCases.Aulas.QueryHandlers;
using Solribex.Cursos.CasosDeUso.UseCases.Contratos.CommandHandlers;
using Solribex.Cursos.CasosDeUso.UseCases.Contratos.QueryHandlers;
using Solribex.Cursos.CasosDeUso.UseCases.Professores.CommandHandlers;
using Solribex.Cursos.CasosDeUso.UseCases.Professores.QueryHandlers;
using Solribex.Infraestrutura.Dependency;
using Solribex.Cursos.CasosDeUso.UseCases.Alunos.EventHandlers;
using Solribex.Cursos.CasosDeUso.UseCases.Alunos.QueryHandlers;
using Solribex.Cursos.CasosDeUso.UseCases.Alunos.CommandHandlers;

namespace Solribex.Cursos.CasosDeUso.DependencyInversion;

public sealed class CasosDeUsoContainerRegistration : ImmutableContainerBuilder
{
    /// <summary>
    /// The list is handed over once, at construction. Any new handler class needs its own line in
    /// GetRegistrations before this container will register it.
    /// </summary>
    public CasosDeUsoContainerRegistration() : base(GetRegistrations().WithAbstractions())
    {
    }
    /// <summary>
    /// This is an iterator, so registrations are produced as the base enumerates them, in the order
    /// written.
    /// </summary>
    private static IEnumerable<ContainerRegistration> GetRegistrations()
    {
        // AlunoAtualizadoHandler comes from the EventHandlers namespace, so event handlers are
        // registered here alongside the command and query handlers.
        yield return CreateTransient<AlunoAtualizadoHandler>();
        yield return CreateTransient<AlunoUpdateHandler>();
        yield return CreateTransient<AlunoGetManyHandler>();
        yield return CreateTransient<AlunoGetAllHandler>();
        yield return CreateTransient<AlunoGetByIdHandler>();
        yield return CreateTransient<AlunoCreateHandler>();
        yield return CreateTransient<AlunoDeleteHandler>();
        yield return CreateTransient<AulaAgendarParticipacaoHandler>();
        yield return CreateTransient<AulaCancelarParticipacaoHandler>();
        yield return CreateTransient<AulaGetManyHandler>();
        yield return CreateTransient<AulaDeleteHandler>();
        yield return CreateTransient<AulaUpdateHandler>();
        yield return CreateTransient<AulaCreateHandler>();
        yield return CreateTransient<AulaGetByIdHandler>();
        yield return CreateTransient<AulaGetByProfessorHandler>();
        yield return CreateTransient<AulaGetAllHandler>();
        yield return CreateTransient<ContratoCancelarHandler>();
        yield return CreateTransient<ContratoCreateHandler>();
        yield return CreateTransient<ContratoUpdateHandler>();
        yield return CreateTransient<ContratoDeleteHandler>();
        yield return CreateTransient<ContratoGetAllHandler>();
        yield return CreateTransient<ContratoGetByIdHandler>();
        yield return CreateTransient<ContratoGetByProfessorHandler>();
        yield return CreateTransient<ContratoGetByAlunoHandler>();
        yield return CreateTransient<ContratoGetByAlunoProfessorHandler>();
        yield return CreateTransient<ContratoGetManyHandler>();
        yield return CreateTransient<ProfessorGetAllHandler>();
        yield return CreateTransient<ProfessorDeleteHandler>();
        yield return CreateTransient<ProfessorUpdateHandler>();
        yield return CreateTransient<ProfessorGetByIdHandler>();
        yield return CreateTransient<ProfessorGetManyHandler>();
        yield return CreateTransient<ProfessorCreateHandler>();
    }
}
