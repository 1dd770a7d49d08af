/*
 * The stored student, mapped to and from AlunoDto by the adapters.
 */
namespace Solribex.Cursos.Modelo.AgregadoAluno;

public class Aluno
{
    public int Id { get; set; }
    public string Nome { get; set; } = string.Empty;
}
