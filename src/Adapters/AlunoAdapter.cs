/*
 * Extension methods that copy Id and Nome between the student DTO and entity in both directions.
 * Each throws ArgumentNullException on a null input and otherwise returns a new object built from
 * the source.
 */
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.Modelo.AgregadoAluno;

namespace Solribex.Cursos.CasosDeUso.Adapters;

public static class AlunoAdapter
{
    public static Aluno ToEntity(this AlunoDto dto)
    {
        ArgumentNullException.ThrowIfNull(dto);
        return new Aluno
        {
            Id = dto.Id,
            Nome = dto.Nome
        };
    }

    public static AlunoDto ToDto(this Aluno entidade)
    {
        ArgumentNullException.ThrowIfNull(entidade);
        return new AlunoDto
        {
            Id = entidade.Id,
            Nome = entidade.Nome
        };
    }
}
