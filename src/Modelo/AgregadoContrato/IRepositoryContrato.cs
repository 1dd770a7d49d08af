namespace Solribex.Cursos.Modelo.AgregadoContrato;

/// <summary>
/// Storage of contracts, handed in by the host program. Update and delete answer false for an
/// unknown id; a top of 0 reads all.
/// </summary>
public interface IRepositoryContrato
{
    Task AddAsync(Contrato entity);
    Task<bool> UpdateAsync(Contrato entity);
    Task<bool> DeleteAsync(int id);
    Task<Contrato?> GetByIDAsync(int id);
    Task<IEnumerable<Contrato>> GetManyAsync(int top, int skip);

    /// <summary>
    /// An id of 0 means any student or teacher; no date means a contract of any date.
    /// </summary>
    Task<IEnumerable<Contrato>> GetByAlunoAndOrProfessorAsync(int idAluno = 0, int idProfessor = 0, DateTime? dtAula = null);
}
