// Stand-ins for the host program's storage of students, teachers, contracts and lessons, in memory.
using Solribex.Cursos.Modelo.AgregadoAluno;
using Solribex.Cursos.Modelo.AgregadoAula;
using Solribex.Cursos.Modelo.AgregadoContrato;
using Solribex.Cursos.Modelo.AgregadoProfessor;

namespace Solribex.Cursos.Host;

public sealed class RepositoryAlunoEmMemoria()
    : RepositoryEmMemoria<Aluno>(a => a.Id, (a, id) => a.Id = id), IRepositoryAluno
{
    public Task<IEnumerable<Aluno>> GetManyAsync() => GetManyAsync(0, 0);
}

public sealed class RepositoryProfessorEmMemoria()
    : RepositoryEmMemoria<Professor>(p => p.Id, (p, id) => p.Id = id), IRepositoryProfessor;

public sealed class RepositoryContratoEmMemoria()
    : RepositoryEmMemoria<Contrato>(c => c.Id, (c, id) => c.Id = id), IRepositoryContrato
{
    /// <summary>
    /// A contract counts from Vigencia until ValidadeEmDias days after it.
    /// </summary>
    public Task<IEnumerable<Contrato>> GetByAlunoAndOrProfessorAsync(int idAluno = 0, int idProfessor = 0, DateTime? dtAula = null) =>
        GetWhereAsync(c => (idAluno == 0 || c.IdAluno == idAluno)
            && (idProfessor == 0 || c.IdProfessor == idProfessor)
            && (dtAula is null || (c.Vigencia <= dtAula && dtAula <= c.Vigencia.AddDays(c.ValidadeEmDias))));
}

public sealed class RepositoryAulaEmMemoria()
    : RepositoryEmMemoria<Aula>(a => a.Id, (a, id) => a.Id = id), IRepositoryAula
{
    public Task<IEnumerable<Aula>> GetManyAsync() => GetManyAsync(0, 0);

    public Task<IEnumerable<Aula>> GetByProfessorAsync(int idProfessor) =>
        GetWhereAsync(a => a.IdProfessor == idProfessor);
}
