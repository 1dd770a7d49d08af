/*
 * Copies Id, Nome and Disponibilidade between ProfessorDto and Professor. Unlike the lesson and
 * contract adapters, Nome is copied as is, with no empty-string default.
 */
using Solribex.Cursos.Mensagem.Professores;
using Solribex.Cursos.Modelo.AgregadoProfessor;

namespace Solribex.Cursos.CasosDeUso.Adapters;

public static class ProfessorAdapter
{
    public static Professor ToEntity(this ProfessorDto dto)
    {
        ArgumentNullException.ThrowIfNull(dto);
        return new Professor
        {
            Id = dto.Id,
            Nome = dto.Nome,
            Disponibilidade = dto.Disponibilidade
        };
    }

    public static ProfessorDto ToDto(this Professor entidade)
    {
        ArgumentNullException.ThrowIfNull(entidade);
        return new ProfessorDto
        {
            Id = entidade.Id,
            Nome = entidade.Nome,
            Disponibilidade = entidade.Disponibilidade
        };
    }
}
