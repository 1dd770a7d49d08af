using System.Collections.ObjectModel;
using Solribex.Cursos.Modelo.AgregadoContrato;

namespace Solribex.Cursos.Modelo.AgregadoAula;

public class Aula
{
    public int Id { get; set; }
    public int IdProfessor { get; set; }
    public string Nome { get; set; } = string.Empty;
    public DateTime DataHora { get; set; }
    public Collection<Participacao> Participacoes { get; set; } = new();

    /// <summary>
    /// Books the contract's student into this lesson, paid by that contract, under an id not yet
    /// used in the lesson.
    /// </summary>
    public void AgendarParticipacao(Contrato contrato)
    {
        Participacoes.Add(new Participacao
        {
            Id = Participacoes.Select(p => p.Id).DefaultIfEmpty().Max() + 1,
            IdAula = Id,
            IdContrato = contrato.Id,
            IdAluno = contrato.IdAluno
        });
    }

    public void CancelarParticipacao(int idParticipacao) =>
        Participacoes.Remove(Participacoes.First(p => p.Id == idParticipacao));
}
