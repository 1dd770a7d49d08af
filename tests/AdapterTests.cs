/*
 * These tests check that each DTO converts to its entity and back without losing a field, by
 * comparing the JSON of the original with the JSON of the round trip. Every field gets a value
 * other than its default, so a dropped field shows up as a difference.
 */
using System.Text.Json;
using Solribex.Cursos.CasosDeUso.Adapters;
using Solribex.Cursos.Mensagem.Alunos;
using Solribex.Cursos.Mensagem.Aulas;
using Solribex.Cursos.Mensagem.Contratos;
using Solribex.Cursos.Mensagem.Professores;

namespace Solribex.Cursos.Tests;

public class AdapterTests
{
    [Fact]
    public void A_round_trip_through_the_entity_keeps_every_field()
    {
        var aula = new AulaDto { Id = 1, IdProfessor = 2, Nome = "Piano", DataHora = new DateTime(2027, 1, 2, 10, 0, 0) };
        // A single booking makes the nested Participacoes list go through the mapping in both
        // directions.
        aula.Participacoes.Add(new ParticipacaoDto { Id = 3, IdAula = 1, IdContrato = 4, Situacao = "Agendada", IdAluno = 5 });
        var contrato = new ContratoDto
        {
            Id = 1, IdAluno = 2, IdProfessor = 3, Descricao = "Pacote", Vigencia = new DateTime(2027, 1, 1),
            ValidadeEmDias = 30, QtdAulasContratadas = 10, QtdAulasRestantes = 7
        };
        var aluno = new AlunoDto { Id = 1, Nome = "Bruno" };
        var professor = new ProfessorDto { Id = 1, Nome = "Ana", Disponibilidade = "manhãs" };

        // The DTO classes have no equality override, so comparing their serialized text checks
        // every public property in one step.
        Assert.Equal(JsonSerializer.Serialize(aula), JsonSerializer.Serialize(aula.ToEntity().ToDto()));
        Assert.Equal(JsonSerializer.Serialize(contrato), JsonSerializer.Serialize(contrato.ToEntity().ToDto()));
        Assert.Equal(JsonSerializer.Serialize(aluno), JsonSerializer.Serialize(aluno.ToEntity().ToDto()));
        Assert.Equal(JsonSerializer.Serialize(professor), JsonSerializer.Serialize(professor.ToEntity().ToDto()));
    }
}
