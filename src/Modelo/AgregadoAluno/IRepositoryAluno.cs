namespace Solribex.Cursos.Modelo.AgregadoAluno;

/// <summary>
/// Storage of students, handed in by the host program. Update and delete answer false for an
/// unknown id; a top of 0 reads all.
/// </summary>
public interface IRepositoryAluno
{
    Task AddAsync(Aluno entity);
    Task<bool> UpdateAsync(Aluno entity);
    Task<bool> DeleteAsync(int id);
    Task<Aluno?> GetByIDAsync(int id);
    Task<IEnumerable<Aluno>> GetManyAsync();
    Task<IEnumerable<Aluno>> GetManyAsync(int top, int skip);
}
