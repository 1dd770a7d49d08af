/*
 * These tests run the lesson commands and queries through Cenario and read lessons back by id. No
 * teacher is ever created: the teacher id is just a number that Create accepts when it is not 0.
 * It also serves to tell lessons apart in the assertions.
 */
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Aulas;

namespace Solribex.Cursos.Tests;

public class AulaTests
{
    private readonly Cenario cenario = new();

    /// <summary>
    /// This reads one lesson by id; after a delete it gives null.
    /// </summary>
    private Task<AulaDto?> Ler(int id) => cenario.Ask<AulaQueryGetByID, AulaDto?>(new(id));

    [Fact]
    public async Task Create_stores_the_lesson_under_a_new_id()
    {
        // Three days ahead at midnight is still in the future, so the date check passes.
        var dataHora = DateTime.Today.AddDays(3);

        var result = await cenario.Aula(new AulaCommandCreate(new AulaDto { IdProfessor = 5, Nome = "Piano", DataHora = dataHora }));

        Assert.Equal(ResultCode.Ok, result.Code);
        var lida = await Ler(result.Value!.Id);
        // Comparing the three fields as one tuple reports all of them when any differs.
        Assert.Equal((5, "Piano", dataHora), (lida!.IdProfessor, lida.Nome, lida.DataHora));
    }

    [Fact]
    public async Task Create_refuses_a_teacher_id_of_0_and_a_past_date()
    {
        var semProfessor = new AulaDto { IdProfessor = 0, DataHora = DateTime.Today.AddDays(3) };
        // One minute before now is a past moment, which is refused with Invalid_Class_Date.
        var passada = new AulaDto { IdProfessor = 5, DataHora = DateTime.Now.AddMinutes(-1) };

        Assert.Equal(ResultCode.Invalid_Teacher, (await cenario.Aula(new AulaCommandCreate(semProfessor))).Code);
        Assert.Equal(ResultCode.Invalid_Class_Date, (await cenario.Aula(new AulaCommandCreate(passada))).Code);
        // Neither refused lesson was stored.
        Assert.Empty(await cenario.Ask<AulaQueryGetAll, IEnumerable<AulaDto>>(new()));
    }

    [Fact]
    public async Task Update_replaces_the_stored_lesson()
    {
        var aula = await cenario.NovaAula(5);
        // This changes only the DTO held here; the change lasts only once the Update command
        // stores it.
        aula.Nome = "Canto";

        Assert.Equal(ResultCode.Ok, (await cenario.Aula(new AulaCommandUpdate(aula))).Code);
        Assert.Equal("Canto", (await Ler(aula.Id))!.Nome);
    }

    [Fact]
    public async Task Delete_removes_the_lesson()
    {
        var aula = await cenario.NovaAula(5);

        Assert.Equal(ResultCode.Ok, (await cenario.Aula(new AulaCommandDelete(aula.Id))).Code);
        Assert.Null(await Ler(aula.Id));
    }

    [Fact]
    public async Task GetById_reads_one_lesson()
    {
        await cenario.NovaAula(5);
        var aula = await cenario.NovaAula(6);

        Assert.Equal(6, (await Ler(aula.Id))!.IdProfessor);
    }

    [Fact]
    public async Task GetAll_reads_every_lesson()
    {
        await cenario.NovaAula(5);
        await cenario.NovaAula(6);

        var aulas = await cenario.Ask<AulaQueryGetAll, IEnumerable<AulaDto>>(new());

        Assert.Equal([5, 6], aulas.Select(a => a.IdProfessor));
    }

    [Fact]
    public async Task GetMany_reads_one_page()
    {
        foreach (var idProfessor in new[] { 5, 6, 7, 8 })
            await cenario.NovaAula(idProfessor);

        var aulas = await cenario.Ask<AulaQueryGetMany, IEnumerable<AulaDto>>(new(Top: 2, Skip: 1));

        // Lessons 1 to 4 have teachers 5 to 8, so Skip 1 and Top 2 give teachers 6 and 7.
        Assert.Equal([6, 7], aulas.Select(a => a.IdProfessor));
    }

    [Fact]
    public async Task GetByProfessor_reads_the_teacher_lessons()
    {
        var primeira = await cenario.NovaAula(5);
        await cenario.NovaAula(6);
        var terceira = await cenario.NovaAula(5);

        var aulas = await cenario.Ask<AulaQueryGetByProfessor, IEnumerable<AulaDto>>(new(5));

        // Only lessons 1 and 3 have teacher 5, and they come back in id order.
        Assert.Equal([primeira.Id, terceira.Id], aulas.Select(a => a.Id));
    }

    [Fact]
    public async Task Update_and_delete_of_an_unknown_id_are_not_found()
    {
        // The teacher id and the future date are valid, so the only reason left to refuse the
        // update is the unknown id.
        var desconhecida = new AulaDto { Id = 99, IdProfessor = 5, DataHora = DateTime.Today.AddDays(3) };

        // Unknown id 99 gives Not_Found here, unlike BadRequest for students.
        Assert.Equal(ResultCode.Not_Found, (await cenario.Aula(new AulaCommandUpdate(desconhecida))).Code);
        Assert.Equal(ResultCode.Not_Found, (await cenario.Aula(new AulaCommandDelete(99))).Code);
    }
}
