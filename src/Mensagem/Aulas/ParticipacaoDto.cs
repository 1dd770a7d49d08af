/*
 * One booking: the lesson, the contract paying for it and the student booked.
 */
namespace Solribex.Cursos.Mensagem.Aulas;

public class ParticipacaoDto
{
    public int Id { get; set; }
    public int IdAula { get; set; }
    public int IdContrato { get; set; }
    public string Situacao { get; set; } = string.Empty;
    public int IdAluno { get; set; }
}
