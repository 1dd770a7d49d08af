/*
 * Runs each contract command through Contrato and each query through Ask on a Cenario, then reads
 * the stored state back to check it. Contracts are seeded with NovoContrato, and the date test
 * fixes the term those seeds are expected to have. The three filtered queries share one fixture of
 * three contracts. The last test fixes the failure code each command returns for an id that is not
 * stored.
 */
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Contratos;

namespace Solribex.Cursos.Tests;

public class ContratoTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own Cenario; GetAll and
    /// GetMany expect exactly the contracts they created and depend on that.
    /// </summary>
    private readonly Cenario cenario = new();

    /// <summary>
    /// Reads one contract back by id; a null result is how Delete and Cancel are checked.
    /// </summary>
    private Task<ContratoDto?> Ler(int id) => cenario.Ask<ContratoQueryGetByID, ContratoDto?>(new(id));

    [Fact]
    public async Task Create_stores_the_contract_with_all_its_lessons_remaining()
    {
        // The request asks for 3 remaining lessons out of 10 contracted, yet both the returned and
        // the stored contract must hold 10, so creation sets the remaining count to the contracted
        // count.
        var result = await cenario.Contrato(new ContratoCommandCreate(new ContratoDto
        {
            IdAluno = 1, IdProfessor = 2, Vigencia = DateTime.Today, ValidadeEmDias = 30,
            QtdAulasContratadas = 10, QtdAulasRestantes = 3
        }));

        Assert.Equal(ResultCode.Ok, result.Code);
        Assert.Equal(10, result.Value!.QtdAulasRestantes);
        Assert.Equal(10, (await Ler(result.Value.Id))!.QtdAulasRestantes);
    }

    [Fact]
    public async Task Update_replaces_the_stored_contract()
    {
        var contrato = await cenario.NovoContrato(1, 2);
        contrato.Descricao = "Renovado";

        Assert.Equal(ResultCode.Ok, (await cenario.Contrato(new ContratoCommandUpdate(contrato))).Code);
        Assert.Equal("Renovado", (await Ler(contrato.Id))!.Descricao);
    }

    [Fact]
    public async Task Delete_removes_the_contract()
    {
        var contrato = await cenario.NovoContrato(1, 2);

        Assert.Equal(ResultCode.Ok, (await cenario.Contrato(new ContratoCommandDelete(contrato.Id))).Code);
        Assert.Null(await Ler(contrato.Id));
    }

    [Fact]
    public async Task Cancel_removes_the_contract()
    {
        var contrato = await cenario.NovoContrato(1, 2);

        // Cancel is expected to remove the contract exactly as Delete does.
        Assert.Equal(ResultCode.Ok, (await cenario.Contrato(new ContratoCommandCancelar(contrato))).Code);
        Assert.Null(await Ler(contrato.Id));
    }

    [Fact]
    public async Task GetById_reads_one_contract()
    {
        await cenario.NovoContrato(1, 2);
        var contrato = await cenario.NovoContrato(3, 2);

        Assert.Equal(3, (await Ler(contrato.Id))!.IdAluno);
    }

    [Fact]
    public async Task GetAll_reads_every_contract()
    {
        await cenario.NovoContrato(1, 2);
        await cenario.NovoContrato(3, 2);

        var contratos = await cenario.Ask<ContratoQueryGetAll, IEnumerable<ContratoDto>>(new());

        // Order matters: contracts come back in the order they were created.
        Assert.Equal([1, 3], contratos.Select(c => c.IdAluno));
    }

    [Fact]
    public async Task GetMany_reads_one_page()
    {
        foreach (var idAluno in new[] { 1, 2, 3, 4 })
            await cenario.NovoContrato(idAluno, 9);

        // Of students 1 to 4 in creation order, skipping 1 and taking 2 leaves students 2 and 3.
        var contratos = await cenario.Ask<ContratoQueryGetMany, IEnumerable<ContratoDto>>(new(Top: 2, Skip: 1));

        Assert.Equal([2, 3], contratos.Select(c => c.IdAluno));
    }

    /// <summary>
    /// Index 0 is student 1 with teacher 10, index 1 student 2 with teacher 10, index 2 student 1
    /// with teacher 20, so each filter below picks a different set.
    /// </summary>
    private async Task<int[]> ContratosDeTeste() =>
    [
        (await cenario.NovoContrato(idAluno: 1, idProfessor: 10)).Id,
        (await cenario.NovoContrato(idAluno: 2, idProfessor: 10)).Id,
        (await cenario.NovoContrato(idAluno: 1, idProfessor: 20)).Id
    ];

    [Fact]
    public async Task GetByAluno_reads_the_student_contracts()
    {
        var ids = await ContratosDeTeste();

        var contratos = await cenario.Ask<ContratoQueryGetByAluno, IEnumerable<ContratoDto>>(new(IdAluno: 1));

        Assert.Equal([ids[0], ids[2]], contratos.Select(c => c.Id));
    }

    [Fact]
    public async Task GetByProfessor_reads_the_teacher_contracts()
    {
        var ids = await ContratosDeTeste();

        var contratos = await cenario.Ask<ContratoQueryGetByProfessor, IEnumerable<ContratoDto>>(new(IdProfessor: 10));

        Assert.Equal([ids[0], ids[1]], contratos.Select(c => c.Id));
    }

    [Fact]
    public async Task GetByAlunoProfessor_reads_the_contracts_of_both()
    {
        var ids = await ContratosDeTeste();

        var contratos = await cenario.Ask<ContratoQueryGetByAlunoProfessor, IEnumerable<ContratoDto>>(new(IdAluno: 1, IdProfessor: 20));

        Assert.Equal([ids[2]], contratos.Select(c => c.Id));
    }

    [Fact]
    public async Task A_date_reads_only_the_contracts_in_force_on_it()
    {
        await cenario.NovoContrato(1, 10);
        // The second positional argument is a reference date that limits the result to contracts
        // in force on it.
        Task<IEnumerable<ContratoDto>> VigentesEm(DateTime data) =>
            cenario.Ask<ContratoQueryGetByAluno, IEnumerable<ContratoDto>>(new(1, data));

        // Yesterday, day 30 and day 31 bracket the seeded term: it starts today and its last day
        // is today plus 30, both ends included.
        Assert.Empty(await VigentesEm(DateTime.Today.AddDays(-1)));
        Assert.Single(await VigentesEm(DateTime.Today.AddDays(30)));
        Assert.Empty(await VigentesEm(DateTime.Today.AddDays(31)));
    }

    [Fact]
    public async Task Update_delete_and_cancel_of_an_unknown_id_fail()
    {
        var desconhecido = new ContratoDto { Id = 99 };

        // For id 99, Update and Delete are expected to report BackingServiceUnacessible, while
        // Cancel reports IDNaoEncontrado.
        Assert.Equal(ResultCode.BackingServiceUnacessible, (await cenario.Contrato(new ContratoCommandUpdate(desconhecido))).Code);
        Assert.Equal(ResultCode.BackingServiceUnacessible, (await cenario.Contrato(new ContratoCommandDelete(99))).Code);
        Assert.Equal(ResultCode.IDNaoEncontrado, (await cenario.Contrato(new ContratoCommandCancelar(desconhecido))).Code);
    }
}
