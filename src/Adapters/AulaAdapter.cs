/*
 * Converts a lesson between its DTO and entity forms, copying the scalar fields and mapping each
 * participation through ParticipacaoAdapter. The mapped participations go into a new Collection,
 * so the result holds new participation objects rather than the source's ones.
 */
using System.Collections.ObjectModel;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.Modelo.AgregadoAula;

namespace Solribex.Cursos.CasosDeUso.Adapters;

public static class AulaAdapter
{
    public static Aula ToEntity(this AulaDto dto)
    {
        ArgumentNullException.ThrowIfNull(dto);
        // A null Nome becomes an empty string here, and the same happens in ToDto, so a mapped
        // lesson never carries a null name.
        return new Aula
        {
            Id = dto.Id,
            IdProfessor = dto.IdProfessor,
            Nome = dto.Nome??string.Empty,
            DataHora = dto.DataHora,
            Participacoes = new Collection<Participacao>(dto.Participacoes.Select(p => p.ToEntity()).ToList())
        };
    }

    public static AulaDto ToDto(this Aula entidade)
    {
        ArgumentNullException.ThrowIfNull(entidade);
        return new AulaDto
        {
            Id = entidade.Id,
            IdProfessor = entidade.IdProfessor,
            Nome = entidade.Nome??string.Empty,
            DataHora = entidade.DataHora,
            Participacoes = new Collection<ParticipacaoDto>(entidade.Participacoes.Select(p => p.ToDto()).ToList())
        };
    }
}
