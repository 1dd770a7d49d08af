/*
 * Extension methods that convert between the AulaDto message and the Agenda entity in both
 * directions, copying id, teacher id, class name and date-time field by field.
 */
using Cursos.Domain.AgregadoAgenda;
using Solribex.Cursos.Mensagem.Aulas;


namespace Solribex.Cursos.CasosDeUso.Adapters;

public static class AgendaAdapter
{
    public static Agenda ToEntity(this AulaDto dto) =>
    new Agenda
    {
        ID = dto.Id,
        ID_Professor = dto.IdProfessor,
        NomeDaAula = dto.NomeDaAula ?? string.Empty,
        DataHora = dto.DataHora
    };

    public static AulaDto ToDto(this Agenda entidade) =>
        new AulaDto
        {
            Id = entidade.ID,
            IdProfessor = entidade.ID_Professor,
            NomeDaAula = entidade.NomeDaAula ?? string.Empty,
            DataHora = entidade.DataHora
        };
}
