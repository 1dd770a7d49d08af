/*
 * A student as commands, queries and events carry it.
 */
namespace Solribex.Cursos.Mensagem.Alunos;

public class AlunoDto
{
    public int Id { get; set; }
    public string Nome { get; set; } = string.Empty;
}
