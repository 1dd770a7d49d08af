namespace Solribex.Cursos.Modelo.AgregadoAula;

/// <summary>
/// Storage of lessons, handed in by the host program. Update and delete answer false for an
/// unknown id; a top of 0 reads all.
/// </summary>
public interface IRepositoryAula
{
    Task AddAsync(Aula entity);
    Task<bool> UpdateAsync(Aula entity);
    Task<bool> DeleteAsync(int id);
    Task<Aula?> GetByIDAsync(int id);
    Task<IEnumerable<Aula>> GetManyAsync();
    Task<IEnumerable<Aula>> GetManyAsync(int top, int skip);
    Task<IEnumerable<Aula>> GetByProfessorAsync(int idProfessor);
}
