// The library's short example: builds the container as a host program does, signs in as "Admin",
// then books a student into a lesson and cancels the booking through the handlers' interfaces.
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

// Changes need a signed-in user with the Admin profile and queries need any signed-in user, as
// AutorizacaoTests checks, so both are set here before any handler runs.
var account = new AccountServiceSimulado
{
    User = new User { Username = "admin", Password = "admin", Perfil = "Admin" },
    IsAuthenticated = true
};
// AddTo puts the library's registrations into the collection; the account and the four in-memory
// repositories go in as singletons. Every handler resolved later therefore reads and writes the
// same stored data.
var services = new CasosDeUsoContainerRegistration().AddTo(new ServiceCollection())
    .AddSingleton<IAccountService>(account)
    .AddSingleton<IRepositoryAluno, RepositoryAlunoEmMemoria>()
    .AddSingleton<IRepositoryProfessor, RepositoryProfessorEmMemoria>()
    .AddSingleton<IRepositoryContrato, RepositoryContratoEmMemoria>()
    .AddSingleton<IRepositoryAula, RepositoryAulaEmMemoria>()
    .BuildServiceProvider();
// One publisher serves the whole run and finds event handlers in the same provider.
var publisher = new EventPublisher(services);

// This looks up the handler by both the command type and CommandResult<TDto>, so TDto must match
// the family's DTO. It then prints the command's type name and result code, for example
// "AulaCommandCreate: Ok".
async Task<CommandResult<TDto>> Send<TCommand, TDto>(TCommand command)
{
    var result = await services.GetRequiredService<CommandHandler<TCommand, CommandResult<TDto>>>()
        .Handle(command, publisher, CancellationToken.None);
    Console.WriteLine($"{typeof(TCommand).Name}: {result.Code}");
    return result;
}

// Queries take no publisher and print nothing; the handler's answer is returned as it is.
Task<TResult> Ask<TQuery, TResult>(TQuery query) =>
    services.GetRequiredService<QueryHandler<TQuery, TResult>>().Handle(query, CancellationToken.None);

// Value holds the created teacher with the Id storage gave it. CommandResult sets it only on
// success and leaves it null on a failure code.
var professor = (await Send<ProfessorCommandCreate, ProfessorDto>(
    new(new ProfessorDto { Nome = "Ana", Disponibilidade = "manhãs" }))).Value!;
Console.WriteLine($"  professor {professor.Id}: {professor.Nome}");

var aluno = (await Send<AlunoCommandCreate, AlunoDto>(new(new AlunoDto { Nome = "Bruno" }))).Value!;
Console.WriteLine($"  aluno {aluno.Id}: {aluno.Nome}");

// The contract names the student and teacher just created. It runs from today for 30 days, so a
// lesson 7 days ahead falls between Vigencia and Vigencia plus 30.
var contrato = (await Send<ContratoCommandCreate, ContratoDto>(new(new ContratoDto
{
    IdAluno = aluno.Id,
    IdProfessor = professor.Id,
    Descricao = "Pacote de 4 aulas",
    Vigencia = DateTime.Today,
    ValidadeEmDias = 30,
    QtdAulasContratadas = 4
}))).Value!;
Console.WriteLine($"  contrato {contrato.Id}: {contrato.QtdAulasRestantes} de {contrato.QtdAulasContratadas} aulas restantes");

// The lesson uses the same teacher as the contract and is set a week ahead at 10:00, because a
// past date is answered with Invalid_Class_Date (AulaTests).
var aula = (await Send<AulaCommandCreate, AulaDto>(new(new AulaDto
{
    IdProfessor = professor.Id,
    Nome = "Violão",
    DataHora = DateTime.Today.AddDays(7).AddHours(10)
}))).Value!;
Console.WriteLine($"  aula {aula.Id}: {aula.Nome} em {aula.DataHora:g}");

// The whole lesson and student DTOs are passed. Show then reads the lesson and the contract back
// from storage.
await Send<AulaCommandAgendarParticipacao, AulaDto>(new(aula, aluno));
await Show();

// This cancels the same lesson and student pair, and Show reads both back again.
await Send<AulaCommandCancelarParticipacao, AulaDto>(new(aula, aluno));
await Show();

// Show is a local function, so the calls above may use it; by then aula and contrato are assigned.
async Task Show()
{
    // This prints the IdAluno of each booking, separated by commas, or nothing after "alunos" when
    // the lesson has no bookings.
    var lida = (await Ask<AulaQueryGetByID, AulaDto?>(new(aula.Id)))!;
    Console.WriteLine($"  aula {lida.Id}: alunos {string.Join(", ", lida.Participacoes.Select(p => p.IdAluno))}");
    var contratoLido = (await Ask<ContratoQueryGetByID, ContratoDto?>(new(contrato.Id)))!;
    Console.WriteLine($"  contrato {contratoLido.Id}: {contratoLido.QtdAulasRestantes} de {contratoLido.QtdAulasContratadas} aulas restantes");
}
