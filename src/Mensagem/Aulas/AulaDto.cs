/*
 * A lesson as handlers take and give it, with its bookings as ParticipacaoDto items.
 */
using System.Collections.ObjectModel;

namespace Solribex.Cursos.Mensagem.Aulas;

public class AulaDto
{
    public int Id { get; set; }
    public int IdProfessor { get; set; }
    public string Nome { get; set; } = string.Empty;
    public DateTime DataHora { get; set; }
    /// <summary>
    /// It starts empty, so a new DTO never holds a null list.
    /// </summary>
    public Collection<ParticipacaoDto> Participacoes { get; set; } = new();
}
