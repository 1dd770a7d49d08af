/*
 * A contract as handlers carry it: lessons bought with one teacher, running from Vigencia for
 * ValidadeEmDias days, with the count of lessons still left.
 */
namespace Solribex.Cursos.Mensagem.Contratos;

public class ContratoDto
{
    public int Id { get; set; }
    public int IdAluno { get; set; }
    public int IdProfessor { get; set; }
    public string Descricao { get; set; } = string.Empty;
    public DateTime Vigencia { get; set; }
    public int ValidadeEmDias { get; set; }
    public int QtdAulasContratadas { get; set; }
    public int QtdAulasRestantes { get; set; }
}
