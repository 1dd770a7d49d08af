/*
 * A teacher as commands and queries carry it.
 */
namespace Solribex.Cursos.Mensagem.Professores;

public class ProfessorDto
{
    public int Id { get; set; }
    public string Nome { get; set; } = string.Empty;
    public string Disponibilidade { get; set; } = string.Empty;
}
