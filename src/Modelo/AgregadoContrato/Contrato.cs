namespace Solribex.Cursos.Modelo.AgregadoContrato;

/// <summary>
/// Buys QtdAulasContratadas lessons with one teacher, valid from Vigencia for ValidadeEmDias days.
/// </summary>
public class Contrato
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
