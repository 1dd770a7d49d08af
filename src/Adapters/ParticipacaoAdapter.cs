/*
 * Maps a lesson participation between its DTO and entity forms, carrying the ids that link it to
 * its lesson, contract and student, plus its Situacao. AulaAdapter calls these methods for each
 * participation when it converts a lesson.
 */
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.Modelo.AgregadoAula;

namespace Solribex.Cursos.CasosDeUso.Adapters;

public static class ParticipacaoAdapter
{
    public static Participacao ToEntity(this ParticipacaoDto dto)
    {
        ArgumentNullException.ThrowIfNull(dto);
        return new Participacao
        {
            Id = dto.Id,
            IdAula = dto.IdAula,
            IdContrato = dto.IdContrato,
            Situacao = dto.Situacao,
            IdAluno = dto.IdAluno
        };
    }

    public static ParticipacaoDto ToDto(this Participacao entidade)
    {
        ArgumentNullException.ThrowIfNull(entidade);
        return new ParticipacaoDto
        {
            Id = entidade.Id,
            IdAula = entidade.IdAula,
            IdContrato = entidade.IdContrato,
            Situacao = entidade.Situacao,
            IdAluno = entidade.IdAluno
        };
    }
}
