/*
 * These tests run the student commands and queries through Cenario's container. They check the
 * result code, and they read the student back through a query rather than trusting the DTO
 * returned.
 */
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Alunos;

namespace Solribex.Cursos.Tests;

public class AlunoTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own container and empty
    /// repositories.
    /// </summary>
    private readonly Cenario cenario = new();

    [Fact]
    public async Task Create_stores_the_student_under_a_new_id()
    {
        var result = await cenario.Aluno(new AlunoCommandCreate(new AlunoDto { Nome = "Bruno" }));

        Assert.Equal(ResultCode.Ok, result.Code);
        // Reading back by the id Create returned shows the student was stored and not just echoed.
        Assert.Equal("Bruno", (await cenario.Ask<AlunoQueryGetByID, AlunoDto?>(new(result.Value!.Id)))!.Nome);
    }

    [Fact]
    public async Task Update_replaces_the_stored_student()
    {
        var aluno = await cenario.NovoAluno();

        var result = await cenario.Aluno(new AlunoCommandUpdate(new AlunoDto { Id = aluno.Id, Nome = "Carla" }));

        Assert.Equal(ResultCode.Ok, result.Code);
        Assert.Equal("Carla", (await cenario.Ask<AlunoQueryGetByID, AlunoDto?>(new(aluno.Id)))!.Nome);
    }

    [Fact]
    public async Task Delete_removes_the_student()
    {
        var aluno = await cenario.NovoAluno();

        Assert.Equal(ResultCode.Ok, (await cenario.Aluno(new AlunoCommandDelete(aluno.Id))).Code);
        Assert.Null(await cenario.Ask<AlunoQueryGetByID, AlunoDto?>(new(aluno.Id)));
    }

    [Fact]
    public async Task GetById_reads_one_student()
    {
        await cenario.NovoAluno("Bruno");
        var carla = await cenario.NovoAluno("Carla");

        Assert.Equal("Carla", (await cenario.Ask<AlunoQueryGetByID, AlunoDto?>(new(carla.Id)))!.Nome);
    }

    [Fact]
    public async Task GetAll_reads_every_student()
    {
        await cenario.NovoAluno("Bruno");
        await cenario.NovoAluno("Carla");

        var alunos = await cenario.Ask<AlunoQueryGetAll, IEnumerable<AlunoDto>>(new());

        // The order follows insertion, because ids are given in ascending order and read back in
        // id order.
        Assert.Equal(["Bruno", "Carla"], alunos.Select(a => a.Nome));
    }

    [Fact]
    public async Task GetMany_reads_one_page()
    {
        foreach (var nome in new[] { "Bruno", "Carla", "Davi", "Eva" })
            await cenario.NovoAluno(nome);

        // Ids 1 to 4 hold Bruno, Carla, Davi and Eva; skipping 1 and taking 2 leaves Carla and
        // Davi.
        var alunos = await cenario.Ask<AlunoQueryGetMany, IEnumerable<AlunoDto>>(new(Top: 2, Skip: 1));

        Assert.Equal(["Carla", "Davi"], alunos.Select(a => a.Nome));
    }

    [Fact]
    public async Task Update_and_delete_of_an_unknown_id_are_bad_requests()
    {
        // Id 99 was never stored. The student handlers answer BadRequest here, where the lesson
        // handlers answer Not_Found.
        Assert.Equal(ResultCode.BadRequest, (await cenario.Aluno(new AlunoCommandUpdate(new AlunoDto { Id = 99, Nome = "X" }))).Code);
        Assert.Equal(ResultCode.BadRequest, (await cenario.Aluno(new AlunoCommandDelete(99))).Code);
    }
}
