/*
 * Commands that create, replace or delete a lesson, or book or cancel a student in one. The last
 * two carry both the lesson and the student DTO.
 */
using Solribex.Cursos.Mensagem.Alunos;

namespace Solribex.Cursos.Mensagem.Aulas;

public sealed record AulaCommandCreate(AulaDto Dto);
public sealed record AulaCommandUpdate(AulaDto Dto);
public sealed record AulaCommandDelete(int Id);
public sealed record AulaCommandAgendarParticipacao(AulaDto AulaDto, AlunoDto AlunoDto);
public sealed record AulaCommandCancelarParticipacao(AulaDto AulaDto, AlunoDto AlunoDto);
