/*
 * Copies a contract field by field between ContratoDto and Contrato in both directions. The copied
 * fields include the student and teacher ids, the validity data, and the contracted and remaining
 * lesson counts.
 */
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Modelo.AgregadoContrato;

namespace Solribex.Cursos.CasosDeUso.Adapters;

public static class ContratoAdapter
{
    public static Contrato ToEntity(this ContratoDto dto)
    {
        ArgumentNullException.ThrowIfNull(dto);
        // Only Descricao gets a default, with null becoming an empty string; the lesson counts and
        // validity days are copied exactly as given, with no relation between them enforced here.
        return new Contrato
        {
            Id = dto.Id,
            IdAluno = dto.IdAluno,
            IdProfessor = dto.IdProfessor,
            Descricao = dto.Descricao??string.Empty,
            Vigencia = dto.Vigencia,
            ValidadeEmDias = dto.ValidadeEmDias,
            QtdAulasContratadas = dto.QtdAulasContratadas,
            QtdAulasRestantes = dto.QtdAulasRestantes
        };
    }

    public static ContratoDto ToDto(this Contrato entidade)
    {
        ArgumentNullException.ThrowIfNull(entidade);
        return new ContratoDto
        {
            Id = entidade.Id,
            IdAluno = entidade.IdAluno,
            IdProfessor = entidade.IdProfessor,
            Descricao = entidade.Descricao??string.Empty,
            Vigencia = entidade.Vigencia,
            ValidadeEmDias = entidade.ValidadeEmDias,
            QtdAulasContratadas = entidade.QtdAulasContratadas,
            QtdAulasRestantes = entidade.QtdAulasRestantes
        };
    }
}
