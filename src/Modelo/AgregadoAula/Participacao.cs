namespace Solribex.Cursos.Modelo.AgregadoAula;

/// <summary>
/// A student's booking in a lesson, paid by one contract.
/// </summary>
public class Participacao
{
    public int Id { get; set; }
    public int IdAula { get; set; }
    public int IdContrato { get; set; }
    public string Situacao { get; set; } = string.Empty;
    public int IdAluno { get; set; }
}
