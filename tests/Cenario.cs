// Test helper: the container as a host program builds it, with the stand-ins of stubs/Host,
// signed in with the "Admin" profile.
using Microsoft.Extensions.DependencyInjection;
using Solribex.Cursos.CasosDeUso.Authentication;
using Solribex.Cursos.CasosDeUso.DependencyInversion;
using Solribex.Cursos.Host;
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Cursos.Modelo.AgregadoProfessor;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.Tests;

/// <summary>
/// Each instance builds its own provider, so the singleton repositories and account are shared only
/// within one scenario.
/// </summary>
internal sealed class Cenario
{
    /// <summary>
    /// Conta is kept as the concrete type so tests can change IsAuthenticated and Perfil; the same
    /// object is the IAccountService the handlers receive.
    /// </summary>
    public AccountServiceSimulado Conta { get; } = new()
    {
        User = new User { Username = "admin", Password = "admin", Perfil = "Admin" },
        IsAuthenticated = true
    };

    public ServiceProvider Services { get; }

    /// <summary>
    /// The wiring matches the example program: the library's registrations plus the account and
    /// four in-memory repositories as singletons.
    /// </summary>
    public Cenario() =>
        Services = new CasosDeUsoContainerRegistration().AddTo(new ServiceCollection())
            .AddSingleton<IAccountService>(Conta)
            .AddSingleton<IRepositoryAluno, RepositoryAlunoEmMemoria>()
            .AddSingleton<IRepositoryProfessor, RepositoryProfessorEmMemoria>()
            .AddSingleton<IRepositoryContrato, RepositoryContratoEmMemoria>()
            .AddSingleton<IRepositoryAula, RepositoryAulaEmMemoria>()
            .BuildServiceProvider();

    /// <summary>
    /// Each command gets a new EventPublisher over the same provider. The handler is looked up by
    /// command type and CommandResult&lt;TDto&gt;, so a wrong TDto finds no registration and
    /// GetRequiredService throws.
    /// </summary>
    public Task<CommandResult<TDto>> Send<TCommand, TDto>(TCommand command) =>
        Services.GetRequiredService<CommandHandler<TCommand, CommandResult<TDto>>>()
            .Handle(command, new EventPublisher(Services), CancellationToken.None);

    public Task<TResult> Ask<TQuery, TResult>(TQuery query) =>
        Services.GetRequiredService<QueryHandler<TQuery, TResult>>().Handle(query, CancellationToken.None);

    /// <summary>
    /// Fixing TDto for each family lets a call name only the command, for example Aluno(new
    /// AlunoCommandDelete(1)).
    /// </summary>
    public Task<CommandResult<AlunoDto>> Aluno<TCommand>(TCommand command) => Send<TCommand, AlunoDto>(command);
    public Task<CommandResult<ProfessorDto>> Professor<TCommand>(TCommand command) => Send<TCommand, ProfessorDto>(command);
    public Task<CommandResult<ContratoDto>> Contrato<TCommand>(TCommand command) => Send<TCommand, ContratoDto>(command);
    public Task<CommandResult<AulaDto>> Aula<TCommand>(TCommand command) => Send<TCommand, AulaDto>(command);

    /// <summary>
    /// The student is created through the command, so Value carries the id storage gave it. Value
    /// is set only on success, which needs Conta to be a signed-in Admin.
    /// </summary>
    public async Task<AlunoDto> NovoAluno(string nome = "Bruno") =>
        (await Aluno(new AlunoCommandCreate(new AlunoDto { Nome = nome }))).Value!;

    public async Task<ProfessorDto> NovoProfessor(string nome = "Ana") =>
        (await Professor(new ProfessorCommandCreate(new ProfessorDto { Nome = nome, Disponibilidade = "manhãs" }))).Value!;

    /// <summary>
    /// Vigencia today with 30 days of validity covers a lesson from NovaAula's default of 7 days
    /// ahead.
    /// </summary>
    public async Task<ContratoDto> NovoContrato(int idAluno, int idProfessor, int aulas = 4) =>
        (await Contrato(new ContratoCommandCreate(new ContratoDto
        {
            IdAluno = idAluno,
            IdProfessor = idProfessor,
            Descricao = "Pacote",
            Vigencia = DateTime.Today,
            ValidadeEmDias = 30,
            QtdAulasContratadas = aulas
        }))).Value!;

    /// <summary>
    /// With the default emDias of 7, the lesson is 7 days ahead at 10:00: in the future and inside
    /// NovoContrato's 30 days.
    /// </summary>
    public async Task<AulaDto> NovaAula(int idProfessor, int emDias = 7) =>
        (await Aula(new AulaCommandCreate(new AulaDto
        {
            IdProfessor = idProfessor,
            Nome = "Violão",
            DataHora = DateTime.Today.AddDays(emDias).AddHours(10)
        }))).Value!;
}
