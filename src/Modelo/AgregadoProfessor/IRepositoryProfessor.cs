namespace Solribex.Cursos.Modelo.AgregadoProfessor;

/// <summary>
/// Storage of teachers, handed in by the host program. Update and delete answer false for an
/// unknown id; a top of 0 reads all.
/// </summary>
public interface IRepositoryProfessor
{
    Task AddAsync(Professor entity);
    Task<bool> UpdateAsync(Professor entity);
    Task<bool> DeleteAsync(int id);
    Task<Professor?> GetByIDAsync(int id);
    Task<IEnumerable<Professor>> GetManyAsync(int top, int skip);
}
