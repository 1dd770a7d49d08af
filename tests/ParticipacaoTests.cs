/*
 * Checks booking and cancelling a student's place in a lesson, and how each move spends or gives
 * back one lesson of the student's contract credit. Tests seed a student, a contract with teacher
 * 1 and a lesson of teacher 1 through Cenario, then send the booking or cancelling command and
 * read the lesson and contract back by id. A seeded contract holds 4 lessons unless aulas is
 * given, and the counts 3 and 4 below rest on that.
 */
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.Mensagem.Contratos;

namespace Solribex.Cursos.Tests;

public class ParticipacaoTests
{
    private readonly Cenario cenario = new();

    private Task<CommandResult<AulaDto>> Agendar(AulaDto aula, AlunoDto aluno) =>
        cenario.Aula(new AulaCommandAgendarParticipacao(aula, aluno));

    private Task<CommandResult<AulaDto>> Cancelar(AulaDto aula, AlunoDto aluno) =>
        cenario.Aula(new AulaCommandCancelarParticipacao(aula, aluno));

    /// <summary>
    /// Reads the stored remaining-lesson count by id rather than trusting the copy the test holds.
    /// </summary>
    private async Task<int> Restantes(ContratoDto contrato) =>
        (await cenario.Ask<ContratoQueryGetByID, ContratoDto?>(new(contrato.Id)))!.QtdAulasRestantes;

    /// <summary>
    /// Lists the student ids of the stored lesson, in the order the tests expect them booked.
    /// </summary>
    private async Task<IEnumerable<int>> Alunos(AulaDto aula) =>
        (await cenario.Ask<AulaQueryGetByID, AulaDto?>(new(aula.Id)))!.Participacoes.Select(p => p.IdAluno);

    [Fact]
    public async Task Booking_adds_the_student_and_spends_one_lesson_of_the_contract()
    {
        var aluno = await cenario.NovoAluno();
        var contrato = await cenario.NovoContrato(aluno.Id, 1);
        var aula = await cenario.NovaAula(1);

        var result = await Agendar(aula, aluno);

        Assert.Equal(ResultCode.Ok, result.Code);
        var participacao = Assert.Single((await cenario.Ask<AulaQueryGetByID, AulaDto?>(new(aula.Id)))!.Participacoes);
        Assert.Equal((aluno.Id, contrato.Id), (participacao.IdAluno, participacao.IdContrato));
        // One booking takes the seeded credit from 4 to 3.
        Assert.Equal(3, await Restantes(contrato));
    }

    [Fact]
    public async Task Cancelling_removes_the_booking_and_gives_the_lesson_back()
    {
        var aluno = await cenario.NovoAluno();
        var contrato = await cenario.NovoContrato(aluno.Id, 1);
        var aula = await cenario.NovaAula(1);
        await Agendar(aula, aluno);

        var result = await Cancelar(aula, aluno);

        Assert.Equal(ResultCode.Ok, result.Code);
        Assert.Empty(await Alunos(aula));
        // Giving the lesson back takes the credit from 3 to 4 again.
        Assert.Equal(4, await Restantes(contrato));
    }

    [Fact]
    public async Task Booking_without_a_contract_in_force_on_the_lesson_date_is_refused()
    {
        var semContrato = await cenario.NovoAluno("Carla");
        var comContrato = await cenario.NovoAluno("Davi");
        await cenario.NovoContrato(comContrato.Id, 1);
        // The lesson falls 40 days out, past the contract's last day at today plus 30, so the
        // student with a contract is refused just like the one without any.
        var aulaDepoisDoContrato = await cenario.NovaAula(1, emDias: 40);

        Assert.Equal(ResultCode.Invalid_Student, (await Agendar(await cenario.NovaAula(1), semContrato)).Code);
        Assert.Equal(ResultCode.Invalid_Student, (await Agendar(aulaDepoisDoContrato, comContrato)).Code);
        Assert.Empty(await Alunos(aulaDepoisDoContrato));
    }

    [Fact]
    public async Task Booking_spends_the_first_contract_with_a_lesson_left_and_is_refused_when_none_has()
    {
        var aluno = await cenario.NovoAluno();
        var primeiro = await cenario.NovoContrato(aluno.Id, 1, aulas: 1);
        var segundo = await cenario.NovoContrato(aluno.Id, 1, aulas: 1);

        await Agendar(await cenario.NovaAula(1), aluno);
        var result = await Agendar(await cenario.NovaAula(1), aluno);

        // The first booking used the only lesson of the first contract, so the second must draw on
        // the second contract; with both at 0 a third booking is refused with No_Class_Available.
        Assert.Equal(segundo.Id, Assert.Single(result.Value!.Participacoes).IdContrato);
        Assert.Equal((0, 0), (await Restantes(primeiro), await Restantes(segundo)));
        Assert.Equal(ResultCode.No_Class_Available, (await Agendar(await cenario.NovaAula(1), aluno)).Code);
    }

    [Fact]
    public async Task Bookings_sent_with_the_same_copy_of_the_lesson_are_all_kept()
    {
        var bruno = await cenario.NovoAluno("Bruno");
        var carla = await cenario.NovoAluno("Carla");
        await cenario.NovoContrato(bruno.Id, 1);
        await cenario.NovoContrato(carla.Id, 1);
        var aula = await cenario.NovaAula(1);

        // Both bookings pass the same lesson object, so Carla's request carries no record of
        // Bruno's booking; the stored lesson must still end with both.
        await Agendar(aula, bruno);
        await Agendar(aula, carla);

        Assert.Equal([bruno.Id, carla.Id], await Alunos(aula));
    }

    [Fact]
    public async Task Booking_a_lesson_not_stored_is_not_found_and_leaves_the_contract_credit_as_it_was()
    {
        var aluno = await cenario.NovoAluno();
        var contrato = await cenario.NovoContrato(aluno.Id, 1);
        var naoGravada = new AulaDto { Id = 99, IdProfessor = 1, DataHora = DateTime.Today.AddDays(7) };

        Assert.Equal(ResultCode.Not_Found, (await Agendar(naoGravada, aluno)).Code);
        // The missing lesson must be detected before any credit is spent, so the contract still
        // shows 4.
        Assert.Equal(4, await Restantes(contrato));
    }

    [Fact]
    public async Task Cancelling_a_booking_that_does_not_exist_is_not_found()
    {
        var aluno = await cenario.NovoAluno();
        await cenario.NovoContrato(aluno.Id, 1);
        var aula = await cenario.NovaAula(1);

        Assert.Equal(ResultCode.Not_Found, (await Cancelar(aula, aluno)).Code);
        // Covers a stored lesson the student never booked and a lesson id that is not stored.
        Assert.Equal(ResultCode.Not_Found, (await Cancelar(new AulaDto { Id = 99 }, aluno)).Code);
    }

    [Fact]
    public async Task A_refund_never_raises_the_credit_above_the_contracted_lessons()
    {
        var aluno = await cenario.NovoAluno();
        var contrato = await cenario.NovoContrato(aluno.Id, 1);
        var aula = await cenario.NovaAula(1);
        await Agendar(aula, aluno);
        // Writes back the contract as returned at creation, which the test expects to put its
        // stored credit back at 4, the full contracted count, while the booking stays.
        await cenario.Contrato(new ContratoCommandUpdate(contrato));

        // Giving the lesson back would raise the credit from 4 to 5, above the 4 contracted, so
        // the cancel is refused and both the credit and the booking stay as they were.
        Assert.Equal(ResultCode.No_Class_Available, (await Cancelar(aula, aluno)).Code);
        Assert.Equal(4, await Restantes(contrato));
        Assert.Single(await Alunos(aula));
    }

    [Fact]
    public async Task A_booking_keeps_its_student_through_a_later_booking()
    {
        var bruno = await cenario.NovoAluno("Bruno");
        var carla = await cenario.NovoAluno("Carla");
        await cenario.NovoContrato(bruno.Id, 1);
        await cenario.NovoContrato(carla.Id, 1);
        // Each booking passes on the lesson returned by the one before, so Carla's request already
        // carries Bruno's participation.
        var aula = (await Agendar(await cenario.NovaAula(1), bruno)).Value!;
        aula = (await Agendar(aula, carla)).Value!;

        // Two distinct participation ids show Bruno's entry kept its own identity, so cancelling
        // him with this copy must leave only Carla.
        Assert.Equal(2, aula.Participacoes.DistinctBy(p => p.Id).Count());
        Assert.Equal(ResultCode.Ok, (await Cancelar(aula, bruno)).Code);
        Assert.Equal([carla.Id], await Alunos(aula));
    }
}
