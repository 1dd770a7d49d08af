/*
 * These tests check who may run commands and queries. Each change command tried needs a signed-in
 * user with the Admin profile, and each family reports a refusal with its own ResultCode. Queries
 * need only a signed-in user and throw UnauthorizedAccessException otherwise. Cenario.Conta is the
 * same object the handlers receive as IAccountService, so changing its fields after setup affects
 * the very next call.
 */
using Solribex.Cursos.Mensagem;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Mensagem.Professores;

namespace Solribex.Cursos.Tests;

public class AutorizacaoTests
{
    private readonly Cenario cenario = new();

    [Theory]
    [InlineData(false, "Admin")]
    [InlineData(true, "Professor")]
    public async Task Changes_need_a_signed_in_Admin_and_each_family_answers_with_its_own_code(bool autenticado, string perfil)
    {
        // The data is created first, while still signed in as Admin, so the refused commands have
        // real ids to work on.
        var aluno = await cenario.NovoAluno();
        var professor = await cenario.NovoProfessor();
        var contrato = await cenario.NovoContrato(aluno.Id, professor.Id);
        var aula = await cenario.NovaAula(professor.Id);
        cenario.Conta.IsAuthenticated = autenticado;
        cenario.Conta.User.Perfil = perfil;

        // Students answer Forbidden; teachers and contract create or cancel answer
        // UsuarioNaoAutorizado; contract update or delete answer UnAuthorized; lessons answer
        // Unauthorized.
        Assert.Equal(ResultCode.Forbidden, (await cenario.Aluno(new AlunoCommandCreate(aluno))).Code);
        Assert.Equal(ResultCode.Forbidden, (await cenario.Aluno(new AlunoCommandUpdate(aluno))).Code);
        Assert.Equal(ResultCode.Forbidden, (await cenario.Aluno(new AlunoCommandDelete(aluno.Id))).Code);
        Assert.Equal(ResultCode.UsuarioNaoAutorizado, (await cenario.Professor(new ProfessorCommandCreate(professor))).Code);
        Assert.Equal(ResultCode.UsuarioNaoAutorizado, (await cenario.Professor(new ProfessorCommandUpdate(professor))).Code);
        Assert.Equal(ResultCode.UsuarioNaoAutorizado, (await cenario.Professor(new ProfessorCommandDelete(professor.Id))).Code);
        Assert.Equal(ResultCode.UsuarioNaoAutorizado, (await cenario.Contrato(new ContratoCommandCreate(contrato))).Code);
        Assert.Equal(ResultCode.UsuarioNaoAutorizado, (await cenario.Contrato(new ContratoCommandCancelar(contrato))).Code);
        Assert.Equal(ResultCode.UnAuthorized, (await cenario.Contrato(new ContratoCommandUpdate(contrato))).Code);
        Assert.Equal(ResultCode.UnAuthorized, (await cenario.Contrato(new ContratoCommandDelete(contrato.Id))).Code);
        Assert.Equal(ResultCode.Unauthorized, (await cenario.Aula(new AulaCommandCreate(aula))).Code);
        Assert.Equal(ResultCode.Unauthorized, (await cenario.Aula(new AulaCommandUpdate(aula))).Code);
        Assert.Equal(ResultCode.Unauthorized, (await cenario.Aula(new AulaCommandDelete(aula.Id))).Code);
        Assert.Equal(ResultCode.Unauthorized, (await cenario.Aula(new AulaCommandAgendarParticipacao(aula, aluno))).Code);
        Assert.Equal(ResultCode.Unauthorized, (await cenario.Aula(new AulaCommandCancelarParticipacao(aula, aluno))).Code);
    }

    [Fact]
    public async Task Queries_need_a_signed_in_user_but_no_profile()
    {
        await cenario.NovoAluno();
        // A profile other than Admin still reads, so queries check only IsAuthenticated.
        cenario.Conta.User.Perfil = "Aluno";

        // Single passes because of the one student created above.
        Assert.Single(await cenario.Ask<AlunoQueryGetAll, IEnumerable<AlunoDto>>(new()));

        cenario.Conta.IsAuthenticated = false;
        // Queries have no ResultCode to return, so when the user is signed out they throw instead;
        // all four families are checked.
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => cenario.Ask<AlunoQueryGetAll, IEnumerable<AlunoDto>>(new()));
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => cenario.Ask<ProfessorQueryGetAll, IEnumerable<ProfessorDto>>(new()));
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => cenario.Ask<ContratoQueryGetAll, IEnumerable<ContratoDto>>(new()));
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => cenario.Ask<AulaQueryGetAll, IEnumerable<AulaDto>>(new()));
    }
}
