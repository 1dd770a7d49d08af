/*
 * The stored teacher, mapped to and from ProfessorDto by the adapters.
 */
namespace Solribex.Cursos.Modelo.AgregadoProfessor;

public class Professor
{
    public int Id { get; set; }
    public string Nome { get; set; } = string.Empty;
    public string Disponibilidade { get; set; } = string.Empty;
}
