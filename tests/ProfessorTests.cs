/*
 * Checks the teacher commands and queries through a Cenario, each test seeding its own teachers
 * with NovoProfessor and reading them back by id, all at once or one page at a time.
 */
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Professores;

namespace Solribex.Cursos.Tests;

public class ProfessorTests
{
    private readonly Cenario cenario = new();

    [Fact]
    public async Task Create_stores_the_teacher_under_a_new_id()
    {
        var result = await cenario.Professor(new ProfessorCommandCreate(new ProfessorDto { Nome = "Ana", Disponibilidade = "tardes" }));

        Assert.Equal(ResultCode.Ok, result.Code);
        var lido = await cenario.Ask<ProfessorQueryGetByID, ProfessorDto?>(new(result.Value!.Id));
        // Both fields given at creation must come back from a fresh read under the new id.
        Assert.Equal(("Ana", "tardes"), (lido!.Nome, lido.Disponibilidade));
    }

    [Fact]
    public async Task Update_replaces_the_stored_teacher()
    {
        var professor = await cenario.NovoProfessor();

        // Only Id and Nome are set, and only the name is checked after the update.
        var result = await cenario.Professor(new ProfessorCommandUpdate(new ProfessorDto { Id = professor.Id, Nome = "Beatriz" }));

        Assert.Equal(ResultCode.Ok, result.Code);
        Assert.Equal("Beatriz", (await cenario.Ask<ProfessorQueryGetByID, ProfessorDto?>(new(professor.Id)))!.Nome);
    }

    [Fact]
    public async Task Delete_removes_the_teacher()
    {
        var professor = await cenario.NovoProfessor();

        Assert.Equal(ResultCode.Ok, (await cenario.Professor(new ProfessorCommandDelete(professor.Id))).Code);
        Assert.Null(await cenario.Ask<ProfessorQueryGetByID, ProfessorDto?>(new(professor.Id)));
    }

    [Fact]
    public async Task GetById_reads_one_teacher()
    {
        await cenario.NovoProfessor("Ana");
        var beatriz = await cenario.NovoProfessor("Beatriz");

        // Another teacher is created first, so the lookup must pick Beatriz by id and not simply
        // return the first row.
        Assert.Equal("Beatriz", (await cenario.Ask<ProfessorQueryGetByID, ProfessorDto?>(new(beatriz.Id)))!.Nome);
    }

    [Fact]
    public async Task GetAll_reads_every_teacher()
    {
        await cenario.NovoProfessor("Ana");
        await cenario.NovoProfessor("Beatriz");

        var professores = await cenario.Ask<ProfessorQueryGetAll, IEnumerable<ProfessorDto>>(new());

        // Teachers are expected in creation order.
        Assert.Equal(["Ana", "Beatriz"], professores.Select(p => p.Nome));
    }

    [Fact]
    public async Task GetMany_reads_one_page()
    {
        foreach (var nome in new[] { "Ana", "Beatriz", "Cida", "Dora" })
            await cenario.NovoProfessor(nome);

        // Of Ana, Beatriz, Cida and Dora in creation order, skipping 1 and taking 2 leaves Beatriz
        // and Cida.
        var professores = await cenario.Ask<ProfessorQueryGetMany, IEnumerable<ProfessorDto>>(new(Top: 2, Skip: 1));

        Assert.Equal(["Beatriz", "Cida"], professores.Select(p => p.Nome));
    }

    [Fact]
    public async Task Delete_of_an_unknown_id_is_not_found()
    {
        // An unknown id is expected to report IDNaoEncontrado rather than Ok.
        Assert.Equal(ResultCode.IDNaoEncontrado, (await cenario.Professor(new ProfessorCommandDelete(99))).Code);
    }
}
